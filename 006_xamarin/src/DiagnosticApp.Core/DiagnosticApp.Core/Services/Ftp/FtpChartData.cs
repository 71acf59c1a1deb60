/*
 * Holds one chart header: its text and how many items precede it.
 */
using QuavaRel.DiagnosticApp.Core.Singletons;

namespace QuavaRel.DiagnosticApp.Core.Services.Ftp
{
    public class FtpChartHeaderData : IChartListResult
    {
        public int RowBefore { get; set; }

        public string Text { get; set; }
    }
}
