using Android.Content;
using Android.Util;
using Android.Widget;

namespace HC24Android.Custom_Views
{
    /// <summary>
    /// The app's text view (its font comes from TypefaceFactory).
    /// </summary>
    public class CustomTextView : TextView
    {
        public CustomTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular);
        }
    }
}
