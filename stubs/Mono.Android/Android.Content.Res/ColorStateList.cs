// Stand-in for Android.Content.Res.ColorStateList.
namespace Android.Content.Res
{
	public partial class ColorStateList : Java.Lang.Object
	{
		public ColorStateList (int [] [] states, int [] colors)
		{
			DefaultColor = colors.Length > 0 ? colors [0] : 0;
		}

		public int DefaultColor { get; }

		public static ColorStateList ValueOf (Android.Graphics.Color color) => new ColorStateList (new int [0] [], new int [] { color.ToArgb () });
	}
}
