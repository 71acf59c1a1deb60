/*
 * Shows a cancelable time picker at the hour and minute of a default time; the dialog calls the
 * constructor's handler with the chosen time.
 */
using System;
using Android.OS;
using Android.Widget;
using AndroidX.Fragment.App;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;
using Android.App;

namespace SpendingTracker.Views
{
	public class TimePickerFragment: DialogFragment
	{
		EventHandler<TimePickerDialog.TimeSetEventArgs> timeEventHandler;
		DateTime defaultTime;

		public TimePickerFragment(EventHandler<TimePickerDialog.TimeSetEventArgs> timeEventHandler, DateTime defaultTime)
		{
			this.timeEventHandler = timeEventHandler;
			this.defaultTime = defaultTime;
			// The handler lives only in a field, so the instance is retained rather than rebuilt
			// on configuration changes.
			this.RetainInstance = true;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// The final true selects the 24-hour view.
			TimePickerDialog dialog = new TimePickerDialog(Activity, Resource.Style.AlertDialogStyles, timeEventHandler, defaultTime.Hour, defaultTime.Minute, true);

			dialog.SetCancelable(true);

			return dialog;
		}
	}
}
