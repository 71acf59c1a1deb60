using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Util;
using Android.Content;

namespace QuavaRel.DiagnosticApp.Android
{
	class LogoutFragment : DialogFragment
	{
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// Use the Builder class for convenient dialog construction
			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

			builder.SetMessage(Resource.String.menu_logout);
			builder.SetPositiveButton(Resource.String.dialog_yes, (ob, args) =>
			{
				((ITabActivity)Activity).Logout();
			});
			builder.SetNegativeButton(Resource.String.dialog_no, (ob, args) =>
			{
				return;
			});

			// Create the AlertDialog object and return it
			return builder.Create();
		}
	}
}
