/*
 * Shows a dialog with one multi-line, sentence-capitalised text box for editing a note. The text
 * starts from the "note" argument, or from the text saved under the same key if the fragment is
 * recreated. Pressing Set broadcasts a NoteMessage with the current text through the MvvmLight
 * messenger. On resume the box is focused, the cursor moved to the end, and the soft keyboard
 * shown after a short delay.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.CustomView;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Utilities;
using AndroidX.AppCompat.App;
using Android.App;

namespace SpendingTracker.Views
{
	public class NoteFragment: AppCompatDialogFragment
	{
		EditText customView;
		string startNote;
		string newNote = null;

		public NoteFragment ()
		{
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			startNote = Arguments.GetString ("note");

			// Saved state exists only on recreation, so newNote stays null on first creation and
			// the argument text is used.
			if (savedInstanceState != null)
			{
				newNote = savedInstanceState.GetString ("note");
			}
		}

		public override Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			customView = new EditText (Activity);
			customView.SetTextColor (Utils.getColour (Resource.Color.spendingDark));
			customView.SetRawInputType (Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagCapSentences | Android.Text.InputTypes.TextFlagMultiLine);

			if (newNote != null)
			{
				customView.Text = newNote;
			}
			else
			{
				customView.Text = startNote;
			}

			var dialog = new MaterialDialog (Activity, MaterialDialog.DEFAULT_BEHAVIOR)
				.Title (null, "Create Note")
				.NegativeButton (null, "Cancel", null)
				.PositiveButton (null, "Set", new SimpleDialogCallback (() =>
				{
					Messenger.Default.Send<NoteMessage> (new NoteMessage (customView.Text));
				}, SimpleDialogCallback.Type.Negative));

			dialog.CustomView (null, customView, false, false, true, false);

			dialog.Show ();

			return dialog;
		}

		public override void OnSaveInstanceState (Bundle outState)
		{
			// Relies on customView from OnCreateDialog; the key matches the one read back in
			// OnCreate.
			outState.PutString ("note", customView.Text);

			return;
		}

		public override void OnResume ()
		{
			base.OnResume ();

			customView.RequestFocus ();
			// Places the cursor after the last character, e.g. index 5 for "lunch".
			customView.SetSelection (customView.Text.Length);

			// Waits 100 ms off the UI thread, then returns to it; Activity is checked again
			// because the fragment may detach during the wait.
			Task.Run (async () =>
			{
				await Task.Delay (100);

				if (Activity == null)
					return;

				Activity.RunOnUiThread (() =>
				{
					if (Activity != null)
					{
						InputMethodManager imgr = (InputMethodManager)Activity.GetSystemService (Android.Content.Context.InputMethodService);

						imgr.ShowSoftInput (customView, ShowFlags.Implicit);
					}
				});
			});
		}
	}
}
