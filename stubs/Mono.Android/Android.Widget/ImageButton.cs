// Stand-in for Android.Widget.ImageButton.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/ImageButton", DoNotGenerateAcw = true)]
	public partial class ImageButton : ImageView
	{
		public ImageButton (Context context) : base (context)
		{
		}

		public ImageButton (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}
}
