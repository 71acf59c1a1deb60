namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Interface shows One/Dual mode in MenuHeaderAdapter
    /// </summary>
    public interface IMenuHeader
    {
        /// <summary>
        /// smallscreen and dual are independent flags.
        /// </summary>
        void SetDual(bool smallscreen, bool dual);
    }
}
