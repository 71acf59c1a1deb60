namespace QuavaRel.DiagnosticApp.Android
{
    public interface IOpeationParentFragment
    {
    }
}
