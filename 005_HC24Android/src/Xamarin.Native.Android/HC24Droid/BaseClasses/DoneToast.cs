/*
 * A short toast, centered on screen, whose custom layout shows the localized done text. The
 * constructor configures everything, so callers only call Show.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Settings;

namespace HC24Android
{
    public class DoneToast : Toast
    {
        public DoneToast(Context context) : base(context)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            // Inflating with a null root drops any layout params declared on the layout's root
            // element.
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.done_toast, null);
            view.FindViewById<TextView>(Resource.Id.message_textView).Text = LocalizationFactory.GetInstance().DoneText;
            SetGravity(GravityFlags.Center, 0, 0);
            View = view;
            Duration = Android.Widget.ToastLength.Short;
        }
    }
}
