// Stand-in for AndroidX.Core.Content.FileProvider (androidx.core): a file's content URI.
namespace AndroidX.Core.Content
{
	public partial class FileProvider : Java.Lang.Object
	{
		public static Android.Net.Uri GetUriForFile (Android.Content.Context context, string authority, Java.IO.File file) =>
			Android.Net.Uri.Parse ("content://" + authority + "/" + System.IO.Path.GetFileName (file.Path));
	}
}
