using System;

using Android.App;
using Android.OS;

namespace QuavaRel.DiagnosticApp.Android
{
	/// <summary>
	/// Shows an FTP loading error with a title and one button
	/// </summary>
	class MessageDialogFragmentFtpError : DialogFragment
	{
		private String _title;
		private String _message;
		private String _button;

		public MessageDialogFragmentFtpError()
		{
		}

		public MessageDialogFragmentFtpError(String title, String message, String button)
		{
			_title = title;
			_message = message;
			_button = button;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(_title);
			builder.SetMessage(_message);
			builder.SetNegativeButton(_button, (sender, e) => { });

			return builder.Create();
		}
	}
}
