namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Tag of a profile dialog field: its position in the list and in its block
    /// </summary>
    public class EditTextTagData : Java.Lang.Object
    {
        public int Position { get; set; }

        public int PositionInBlock { get; set; }
    }
}
