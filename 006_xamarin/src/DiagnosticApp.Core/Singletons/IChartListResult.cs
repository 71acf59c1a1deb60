namespace QuavaRel.DiagnosticApp.Core.Singletons
{
    /// <summary>
    /// Marker of a row of the chart list (a header or a variable).
    /// </summary>
    public interface IChartListResult
    {
    }
}
