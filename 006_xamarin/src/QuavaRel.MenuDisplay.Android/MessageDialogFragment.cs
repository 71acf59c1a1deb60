/*
 * Shows a message in a dialog fragment, either as a plain alert when no title is set or through a
 * custom layout with title and body in the app's Calibri typeface. Message and title are written
 * to the saved-state bundle and read back in OnCreateDialog, so they survive recreation. When
 * built with finishingActivity true, stopping the fragment also finishes its host activity; that
 * flag is not saved, so a recreated fragment has it false.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace QuavaRel.DiagnosticApp.Android
{
	class MessageDialogFragment : DialogFragment
	{
		private string _keyMessage = "mes";
		private string _keyHeader = "herasd";

		private String _message;
		private String _title;

		private TextView _txtTitle;
		private TextView _txtMessage;

		private Boolean _finishingActivity;

		/// <summary>
		/// Used by Android when it recreates the fragment; the fields then come only from the saved
		/// bundle.
		/// </summary>
		public MessageDialogFragment()
		{
		}

		public MessageDialogFragment(String message)
		{
			_message = message;
		}

		public MessageDialogFragment(String message, String title, Boolean finishingActivity = false)
		{
			_message = message;
			_title = title;
			_finishingActivity = finishingActivity;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			if (savedInstanceState != null)
			{
				_message = savedInstanceState.GetString(_keyMessage);
				_title = savedInstanceState.GetString(_keyHeader);
			}

			if (_message == null)
			{
				Dismiss();
			}

			if (_title == null) {
				var builder = new AlertDialog.Builder(Activity);
				builder.SetMessage(_message);
				// An empty handler is enough, since the button closes the dialog on its own.
				builder.SetNegativeButton(Resource.String.okay, (sender, e) => { });

				return builder.Create();
			}
			else {

				var view = Activity.LayoutInflater.Inflate(Resource.Layout.DialogFragment, null, false);
			
				_txtMessage = view.FindViewById<TextView>(Resource.Id.DialogFragment_Body);
				_txtTitle = view.FindViewById<TextView>(Resource.Id.DialogFragment_Title);

				_txtMessage.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);
				_txtTitle.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);

				_txtMessage.Text = _message;
				_txtTitle.Text = _title;

				var builder = new AlertDialog.Builder(Activity);
				builder.SetNegativeButton(Resource.String.okay, (sender, e) => { });
				builder.SetView(view);

				return builder.Create();
			}
		}

		public override void OnStop()
		{
			base.OnStop();

			if (_finishingActivity)
				Activity.Finish();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutString(_keyMessage, _message);
			outState.PutString(_keyHeader, _title);
		}
	}
}
