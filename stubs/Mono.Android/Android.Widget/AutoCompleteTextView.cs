// Stand-in for Android.Widget.AutoCompleteTextView.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView (Context context) : base (context)
		{
		}

		public AutoCompleteTextView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}
}
