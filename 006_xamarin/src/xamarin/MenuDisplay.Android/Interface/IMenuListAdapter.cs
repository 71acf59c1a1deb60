using QuavaRel.MenuProtocol.BL.Model;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Adapters interface which should be fullfiled by all adapters as to be able to be an adapter in MenuFragment
    /// </summary>
    public interface IMenuListAdapter
    {
        /// <summary>
        /// Replaces the whole list and refreshes, rather than patching single lines.
        /// </summary>
        void SetNewListAndUpdate(MenuLineData[] list);
    }
}
