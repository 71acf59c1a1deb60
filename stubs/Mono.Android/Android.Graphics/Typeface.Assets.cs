// Part of the stand-in for Android.Graphics.Typeface: the default font and fonts from the app's assets.
namespace Android.Graphics
{
	public partial class Typeface
	{
		public static Typeface Default { get; } = new Typeface { FamilyName = "sans-serif" };
		public static Typeface CreateFromAsset (Android.Content.Res.AssetManager mgr, string path) => new Typeface { FamilyName = path };
	}
}
