namespace HC24Android
{
    /// <summary>
    /// A dashboard KPI that opens a report (carried by KPISelectedEventArgs).
    /// </summary>
    public class KPIReport
    {
    }
}
