/*
 * Plain data holder that pairs a Title with a VarDb string, plus UserCreated and Active flags, and
 * is exposed through the chart-list result interface.
 */
using System;
using QuavaRel.DiagnosticApp.Core.Singletons;

namespace QuavaRel.DiagnosticApp.Core.Services.Action
{
    public class VarDbItem : IChartListResult
    {
        public VarDbItem()
        {
        }

        public string Title { get; set; }
        public string VarDb { get; set; }
        public bool UserCreated { get; set; }
        public bool Active { get; set; }
    }
}
