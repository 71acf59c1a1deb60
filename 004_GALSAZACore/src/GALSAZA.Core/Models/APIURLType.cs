/*
 * Holds a URL together with its URLTypes kind, a description and an index.
 */
using Newtonsoft.Json;

namespace GALSAZA.Core.Models
{
    public class APIURLType
    {
        public URLTypes URLType { get; set; }
        public string Description { get; set; }
        public string URL { get; set; }
        public int Index { get; set; }
    }
}
