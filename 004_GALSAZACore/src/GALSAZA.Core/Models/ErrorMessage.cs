/*
 * Pairs a message with model errors, mapping string keys to string texts.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GALSAZA.Core.Models
{
    public class ErrorMessage
    {
        public string Message { get; set; }
        public Dictionary<string, string> ModelErrors { get; set; }
    }
}
