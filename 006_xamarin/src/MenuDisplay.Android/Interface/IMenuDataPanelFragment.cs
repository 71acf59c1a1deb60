namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// The activity passes back presses and restart cleanup on through this interface.
    /// </summary>
    public interface IMenuDataPanelFragment
    {
        /// <summary>
        /// Open dialog for editing value in selected position
        /// </summary>
        /// <param name="position">Selected position</param>
        void ShowEditingDialog(int position);

        /// <summary>
        /// Checks is fragment in main (root menu) or in submenu
        /// </summary>
        bool IsRootMenu { get; }

        /// <summary>
        /// Callback from activity about pressing back button
        /// </summary>
        /// <returns></returns>
        bool BackButtonPressed();

        /// <summary>
        /// This method is called after fragment restarting for cleaning all adapters
        /// </summary>
        void ClearData();
    }
}
