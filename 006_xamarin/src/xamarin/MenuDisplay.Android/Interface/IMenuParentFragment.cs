namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Callback interface for MenuFragment interaction
    /// </summary>
    public interface IMenuParentFragment
    {
        /// <summary>
        /// Enlarge second menu
        /// </summary>
        void Expand();

        /// <summary>
        /// Close second menu and dissolve two menus
        /// </summary>
        void CloseSecond();

        /// <summary>
        /// Marks the panel with this id as active.
        /// </summary>
        void SetActivePanel(int id);
    }
}
