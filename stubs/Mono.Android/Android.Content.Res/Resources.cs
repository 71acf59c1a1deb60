// Stand-in for Android.Content.Res.Resources (Android host): the app's strings, colours and drawables by id (AndroidHost.AppResources).
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
	[Register ("android/content/res/Resources", DoNotGenerateAcw = true)]
	public partial class Resources : Java.Lang.Object
	{
		internal static readonly Resources Instance = new Resources ();

		public static Resources System => Instance;

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics ();
		public Configuration Configuration { get; } = new Configuration ();

		public string GetString (int id) => AndroidHost.Host.Resources.GetString (id);
		public string [] GetStringArray (int id) => AndroidHost.Host.Resources.GetStringArray (id);
		public string GetString (int id, params Java.Lang.Object [] formatArgs) => string.Format (GetString (id), formatArgs);
		public Color GetColor (int id) => AndroidHost.Host.Resources.GetColor (id);
		public Color GetColor (int id, Theme theme) => GetColor (id);

		// "type/name" or "package:type/name" → the id in the app's Resource class; 0 when there is none.
		public int GetIdentifier (string name, string defType, string defPackage)
		{
			name = name.TrimStart ('@');
		var colon = name.IndexOf (':');
			if (colon >= 0) {
				if (name.Substring (0, colon) == "android")
					return 0;
				name = name.Substring (colon + 1);
			}
			var slash = name.IndexOf ('/');
			if (slash >= 0) {
				defType = name.Substring (0, slash);
				name = name.Substring (slash + 1);
			}
			return defType != null && AndroidHost.Host.Resources.TryId (defType, name, out var id) ? id : 0;
		}

		public partial class Theme : Java.Lang.Object
		{
		}
	}
}
