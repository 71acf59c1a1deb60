// Stand-in for AndroidX.AppCompat.App.AppCompatDelegate (androidx.appcompat): the night-mode setting.
namespace AndroidX.AppCompat.App
{
	public partial class AppCompatDelegate : Java.Lang.Object
	{
		public const int ModeNightFollowSystem = -1;
		public const int ModeNightAutoBattery = 3;
		public const int ModeNightNo = 1;
		public const int ModeNightYes = 2;

		public static int DefaultNightMode { get; set; } = ModeNightFollowSystem;
	}
}
