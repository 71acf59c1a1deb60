// Stand-in for Android.Graphics.Typeface (Android host): a font.
using System;
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Typeface", DoNotGenerateAcw = true)]
	public partial class Typeface : Java.Lang.Object
	{
		Typeface ()
		{
		}

		public string FamilyName { get; private set; }
		public TypefaceStyle Style { get; private set; }


		public static Typeface Create (string familyName, TypefaceStyle style) => new Typeface { FamilyName = familyName, Style = style };
		public static Typeface CreateFromAsset (Android.Content.Res.AssetManager mgr, string path) => new Typeface { FamilyName = path };


		protected Typeface (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
