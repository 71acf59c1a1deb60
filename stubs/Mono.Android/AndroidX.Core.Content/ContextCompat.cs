// Stand-in for AndroidX.Core.Content.ContextCompat (androidx.core).
using Android.Content;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content
{
	public partial class ContextCompat : Java.Lang.Object
	{
		public static Drawable GetDrawable (Context context, int id) => AndroidHost.Drawables.Get (id);
		public static Android.Graphics.Color GetColor (Context context, int id) => context.Resources.GetColor (id);
		public static Android.Content.PM.Permission CheckSelfPermission (Context context, string permission) => Android.Content.PM.Permission.Granted;
		public static Java.Util.Concurrent.IExecutor GetMainExecutor (Context context) => new MainExecutor ();

		sealed class MainExecutor : Java.Lang.Object, Java.Util.Concurrent.IExecutor
		{
			public void Execute (Java.Lang.IRunnable command) => AndroidHost.Host.Ui.Post (command.Run);
		}
	}
}
