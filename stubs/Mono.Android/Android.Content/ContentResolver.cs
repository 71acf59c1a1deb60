// Stand-in for Android.Content.ContentResolver (Android host): only passed to Settings.Secure here.
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/ContentResolver", DoNotGenerateAcw = true)]
	public partial class ContentResolver : Java.Lang.Object
	{
	}
}
