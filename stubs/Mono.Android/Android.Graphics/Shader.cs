// Stand-in for Android.Graphics.Shader.
namespace Android.Graphics
{
	public partial class Shader : Java.Lang.Object
	{
		public sealed partial class TileMode : Java.Lang.Object
		{
			public static readonly TileMode Clamp = new TileMode ();
			public static readonly TileMode Repeat = new TileMode ();
			public static readonly TileMode Mirror = new TileMode ();
		}
	}
}
