/*
 * Notified when a fragment has been dismissed.
 */
namespace QuavaRel.DiagnosticApp.Android
{
    public interface IFragmentDismissedListener
    {
        void FragmentDismissed();
    }
}
