// Stand-in for AndroidX.Fragment.App.DialogFragment (androidx.fragment): a fragment shown as a dialog — Show creates it
// (OnCreate, OnCreateDialog, or a dialog around OnCreateView) and opens it as the screen's dialog.
using Android.App;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/DialogFragment", DoNotGenerateAcw = true)]
	public partial class DialogFragment : Fragment
	{
		public Dialog Dialog { get; private set; }

		public virtual Dialog OnCreateDialog (Bundle savedInstanceState) => new Dialog (Activity);

		public virtual void OnCancel (Android.Content.IDialogInterface dialog) { }
		public virtual void OnDismiss (Android.Content.IDialogInterface dialog) { }
		public virtual void OnSaveInstanceState (Bundle outState) { }

		public void Show (Android.Support.V4.App.FragmentManager manager, string tag)
		{
			Activity = manager.Activity;
			OnAttach (Activity);
			OnCreate (null);
			Dialog = OnCreateDialog (null);
			var view = OnCreateView (Activity.LayoutInflater, null, null);
			if (view != null) {
				Dialog.SetContentView (view);
				OnViewCreated (view, null);
			}
			Dialog.Show ();
			OnStart ();
			OnResume ();
		}

		public void Dismiss ()
		{
			Dialog?.Dismiss ();
			OnDismiss (null);
		}
	}
}
