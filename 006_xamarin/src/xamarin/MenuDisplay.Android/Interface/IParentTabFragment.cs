using Android.App;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Common parents interface for MenuFragment and ChartsFragment
    /// </summary>
    public interface IParentTabFragment
    {
        /// <summary>
        /// Notifies the tab that its connection is established. SetChildFragmentsAndViews and
        /// RemoveFragmentsAndViews should get the same rootLayoutId, since both address the layout
        /// that holds the inner fragments.
        /// </summary>
        void Connected();

        /// <summary>
        /// Method create inner fragments for default hiding in CaldazaActivity 
        /// </summary>
        /// <param name="transaction">Fragment transaction for adding fragment</param>
        /// <param name="act">target Activity</param>
        /// <param name="rootLayoutId">id of target layout where fragments should be placed</param>
        void SetChildFragmentsAndViews(FragmentTransaction transaction, Activity act, int rootLayoutId);

        /// <summary>
        /// Method remove inner fragments
        /// </summary>
        /// <param name="transaction">Fragment transaction for removing fragment</param>
        /// <param name="act">target Activity</param>
        /// <param name="rootLayoutId">id of target layout where fragments should be placed</param>
        void RemoveFragmentsAndViews(FragmentTransaction transaction, Activity act, int rootLayoutId);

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
