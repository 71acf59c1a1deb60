// Stand-in for AndroidHUD's AndHUD (a progress / toast overlay). Plain: it keeps the status being shown, draws nothing.
using System;
using Android.Content;

namespace AndroidHUD
{
    public enum MaskType
    {
        None = 1,
        Clear,
        Black
    }

    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        /// <summary>The status text on show, null when dismissed.</summary>
        public string CurrentStatus { get; private set; }

        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, TimeSpan? timeout = null,
            Action clickCallback = null, bool centered = true, Action cancelCallback = null)
        {
            CurrentStatus = status;
        }

        public void ShowToast(Context context, string status, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, bool centered = true,
            Action clickCallback = null, Action cancelCallback = null)
        {
            CurrentStatus = status;
        }

        public void Dismiss(Context context = null)
        {
            CurrentStatus = null;
        }
    }
}
