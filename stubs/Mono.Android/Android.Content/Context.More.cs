// Part of the stand-in for Android.Content.Context: service names and the app's cache and external folders.
namespace Android.Content
{
	public abstract partial class Context
	{
		public const string AlarmService = "alarm";
		public const string NotificationService = "notification";
		public const string ConnectivityService = "connectivity";

		public virtual Java.IO.File CacheDir => Folder ("cache");

		public virtual Java.IO.File GetExternalFilesDir (string type) => Folder (type == null ? "external" : System.IO.Path.Combine ("external", type));

		static Java.IO.File Folder (string name)
		{
			var path = System.IO.Path.Combine (AndroidHost.Host.DataDir ?? System.IO.Path.GetTempPath (), name);
			System.IO.Directory.CreateDirectory (path);
			return new Java.IO.File (path);
		}
	}
}
