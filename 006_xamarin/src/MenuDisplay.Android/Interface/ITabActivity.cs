using static Android.Views.View;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Common activity interface for MenuDiaplayActivity and ActionProtocolActivity
    /// </summary>
    public interface ITabActivity
    {
        /// <summary>
        /// Parent fragment for current tab
        /// </summary>
        IParentTabFragment ParentFragment { set; get; }

        /// <summary>
        /// Default logout process according to current controller login protocol
        /// </summary>
        void Logout();

        /// <summary>
        /// show controls the visibility of the given buttons.
        /// </summary>
        void UpdateButtons(ButtonItem[] list, bool show);

        /// <summary>
        /// Passes a timeout and a point count to the activity.
        /// </summary>
        void UpdateTimeoutAndPoints(int timeout, int points);
    }
}
