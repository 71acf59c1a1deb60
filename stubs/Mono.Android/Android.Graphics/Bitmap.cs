// Stand-in for Android.Graphics.Bitmap: an image decoded from a drawable (nothing is drawn).
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Bitmap", DoNotGenerateAcw = true)]
	public sealed partial class Bitmap : Java.Lang.Object
	{
		internal Bitmap (int resourceId)
		{
			ResourceId = resourceId;
		}

		public int ResourceId { get; }
	}
}
