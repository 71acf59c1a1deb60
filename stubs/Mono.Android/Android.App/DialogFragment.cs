// Stand-in for Android.App.DialogFragment (Android host): a fragment shown as a dialog window (the one OnCreateDialog
// makes, or a plain dialog around OnCreateView's view); dismissing the dialog removes the fragment.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	[Register ("android/app/DialogFragment", DoNotGenerateAcw = true)]
	public partial class DialogFragment : Fragment
	{
		public DialogFragment ()
		{
		}

		public Dialog Dialog { get; private set; }
		public bool Cancelable { get; set; } = true;

		public virtual Dialog OnCreateDialog (Bundle savedInstanceState) => new Dialog (Activity);
		public virtual void OnCancel (IDialogInterface dialog) { }
		public virtual void OnDismiss (IDialogInterface dialog) { }

		public void Show (FragmentManager manager, string tag) => manager.BeginTransaction ().Add (this, tag).Commit ();

		public virtual void Dismiss ()
		{
			// A dialog dismissed before its add ran goes once the add has run (transactions run in order).
			if (FragmentManager != null && !IsRemoving)
				FragmentManager.BeginTransaction ().Remove (this).CommitAllowingStateLoss ();
		}

		internal override void PerformAdd (Activity activity, ViewGroup container)
		{
			Activity = activity;
			IsRemoving = false;
			OnAttach (activity);
			OnCreate (null);
			Dialog = OnCreateDialog (null);
			var view = OnCreateView (activity.LayoutInflater, null, null);
			if (view != null) {
				View = view;
				Dialog.SetContentView (view);
				OnViewCreated (view, null);
			}
			Dialog.SetCancelable (Cancelable);
			Dialog.Owner = this;
			OnActivityCreated (null);
			OnStart ();
			Dialog.Show ();
			OnResume ();
		}

		internal override void PerformRemove (ViewGroup container)
		{
			var dialog = Dialog;
			base.PerformRemove (container);
			if (dialog != null && dialog.IsShowing) {
				dialog.Owner = null;
				dialog.Dismiss ();
			}
			if (dialog != null)
				OnDismiss (dialog);
		}

		// The dialog went away (a button, back): the fragment goes with it.
		internal void DialogClosed (Dialog dialog, bool cancelled)
		{
			if (cancelled)
				OnCancel (dialog);
			Dismiss ();
		}
	}
}
