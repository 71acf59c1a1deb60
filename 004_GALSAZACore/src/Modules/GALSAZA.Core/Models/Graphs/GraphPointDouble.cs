/*
 * One graph point: an unsigned U value and an optional double V.
 */
using System;
using Newtonsoft.Json;

namespace GALSAZA.Core.Models.Graphs
{
    public class GraphPointDouble : IGraphPointDouble
    {
        public ulong U { get; set; }
        public Nullable<double> V { get; set; }
    }
}
