namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Describe which type the main Tab is associated with. For example CanTabFragment
    /// </summary>
    public enum DiagnosticTabType
    {
        /// <summary>
        /// Stored in ILoginObject.TabType to record which tab a login belongs to.
        /// </summary>
        MenuPanel,
        TrendView,
        OperationPanel
    }
}
