using Android.Graphics;
using Android.Graphics.Drawables;

namespace SpendingTracker.Views
{
	// A bitmap background with rounded corners, inset by a margin.
	public class RoundedImage : Drawable
	{
		public RoundedImage(Bitmap bitmap, float cornerRadius, int margin)
		{
			Bitmap = bitmap;
			CornerRadius = cornerRadius;
			Margin = margin;
		}

		public Bitmap Bitmap { get; }

		public float CornerRadius { get; }

		public int Margin { get; }
	}
}
