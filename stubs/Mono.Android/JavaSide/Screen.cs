// Part of the Android host stand-in: what the screen shows besides the activity's views (the open dialog: a C#
// Android.App.Dialog, or the Java-side model of a library dialog such as JavaSide.MaterialDialogs.JMaterialDialog).
namespace JavaSide
{
	public static class Screen
	{
		public static object OpenDialog { get; set; }
	}
}
