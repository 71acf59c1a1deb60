namespace QuavaRel.DiagnosticApp.Core.Services.Action
{
    public enum ActionServiceType
    {
        BLE = 1,
    }
}
