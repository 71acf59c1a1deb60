// Part of the stand-in for Android.Content.Res.Configuration: font scale and ui mode (day).
namespace Android.Content.Res
{
	public partial class Configuration
	{
		public float FontScale { get; set; } = 1;
		public UiMode UiMode { get; set; } = UiMode.NightNo | UiMode.TypeNormal;
		public int SmallestScreenWidthDp { get; set; } = 360;
	}
}
