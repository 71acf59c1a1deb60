// Stand-in for Android.Support.V4.Content.ContextCompat: every permission is granted on the Device.
using Android.Content;
using Android.Content.PM;

namespace Android.Support.V4.Content
{
	public partial class ContextCompat : Java.Lang.Object
	{
		public static int CheckSelfPermission (Context context, string permission) => (int) Permission.Granted;

		public static Android.Graphics.Color GetColor (Context context, int id) => context.Resources.GetColor (id);
		public static Android.Graphics.Drawables.Drawable GetDrawable (Context context, int id) => context.Resources.GetDrawable (id);
	}
}
