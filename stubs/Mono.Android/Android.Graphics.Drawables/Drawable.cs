// Stand-in for Android.Graphics.Drawables.Drawable (Android host): an image, not drawn.
using System;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
	[Register ("android/graphics/drawable/Drawable", DoNotGenerateAcw = true)]
	public abstract partial class Drawable : Java.Lang.Object
	{
		protected Drawable ()
		{
		}

		public int Alpha { get; set; } = 255;

		public void SetAlpha (int alpha) => Alpha = alpha;

		protected Drawable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
