// Stand-in for Android.Widget.ImageView: an image (not drawn).
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/ImageView", DoNotGenerateAcw = true)]
	public partial class ImageView : Android.Views.View
	{
		public ImageView (Context context) : base (context)
		{
		}

		public ImageView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public Drawable Drawable { get; private set; }

		public void SetImageResource (int resId) => Drawable = resId == 0 ? null : AndroidHost.Drawables.Get (resId);
		public void SetImageDrawable (Drawable drawable) => Drawable = drawable;
	}
}
