/*
 * Receives the direction of a recognized swipe.
 */
using static Android.Views.View;

namespace QuavaRel.DiagnosticApp.Android
{
    public interface ISwipeCallback
    {
        void OnSwipe(SwipeRecognizer.SwipeDirection id);
    }
}
