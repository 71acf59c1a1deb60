// Stand-in for Android.Content.Context (Android host): the base of activities and applications.
using System;
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public abstract partial class Context : Java.Lang.Object
	{
		protected Context ()
		{
		}

		public virtual Android.Content.Res.AssetManager Assets => Android.Content.Res.AssetManager.Instance;

		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";
		public const string TelephonyService = "phone";
		public const string WifiService = "wifi";

		// Context.openFileOutput / openFileInput: a file in the app's private files.
		public virtual System.IO.Stream OpenFileOutput (string name, FileCreationMode mode) =>
			new System.IO.FileStream (System.IO.Path.Combine (FilesDir.Path, name), mode == FileCreationMode.Append ? System.IO.FileMode.Append : System.IO.FileMode.Create);

		public virtual System.IO.Stream OpenFileInput (string name)
		{
			var path = System.IO.Path.Combine (FilesDir.Path, name);
			if (!System.IO.File.Exists (path))
				throw new Java.IO.FileNotFoundException (path);
			return System.IO.File.OpenRead (path);
		}

		public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;
		public virtual string PackageName => AndroidHost.Host.Resources?.PackageName;
		public virtual Context ApplicationContext => Android.App.Application.Context;
		public virtual Android.Content.PM.PackageManager PackageManager => new Android.Content.PM.PackageManager ();
		public virtual ContentResolver ContentResolver => new ContentResolver ();

		// The app's private files: <data dir>/files.
		public virtual Java.IO.File FilesDir {
			get {
				var dir = System.IO.Path.Combine (AndroidHost.Host.DataDir, "files");
				System.IO.Directory.CreateDirectory (dir);
				return new Java.IO.File (dir);
			}
		}

		public virtual void StartActivity (Intent intent) => AndroidHost.Host.StartActivity (this, intent);

		public void StartActivity (Type type) => StartActivity (new Intent (this, type));

		// Services the apps ask for: the soft keyboard, the layout inflater and the phone (no device id here).
		public virtual Java.Lang.Object GetSystemService (string name) => name switch {
			InputMethodService => new Android.Views.InputMethods.InputMethodManager (),
			LayoutInflaterService => new Android.Views.LayoutInflater (this),
			TelephonyService => new Android.Telephony.TelephonyManager (),
			AlarmService => new Android.App.AlarmManager (),
			NotificationService => new Android.App.NotificationManager (),
			WifiService => new Android.Net.Wifi.WifiManager (),
			_ => null
		};

		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
		{
			return JavaSide.SharedPreferencesFile.Open (name);
		}
	}
}
