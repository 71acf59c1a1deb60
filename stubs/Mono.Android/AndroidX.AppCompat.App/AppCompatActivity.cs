// Stand-in for AndroidX.AppCompat.App.AppCompatActivity (androidx.appcompat): a fragment activity with a support action
// bar and support action modes.
using Android.Runtime;

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/AppCompatActivity", DoNotGenerateAcw = true)]
	public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
	{
		public ActionBar SupportActionBar { get; private set; } = new ActionBar ();

		public void SetSupportActionBar (AndroidX.AppCompat.Widget.Toolbar toolbar) { }

		public AndroidX.AppCompat.View.ActionMode ActionMode { get; private set; }

		public AndroidX.AppCompat.View.ActionMode StartSupportActionMode (AndroidX.AppCompat.View.ActionMode.ICallback callback)
		{
			var mode = new AndroidX.AppCompat.View.ActionMode (callback, () => ActionMode = null);
			if (!callback.OnCreateActionMode (mode, mode.Menu))
				return null;
			callback.OnPrepareActionMode (mode, mode.Menu);
			return ActionMode = mode;
		}
	}
}
