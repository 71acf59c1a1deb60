/*
 * Shows a cancelable date picker opened at a default date; the dialog itself calls the handler
 * given to the constructor with the picked date.
 */
using System;

using Android.OS;
using Android.Widget;
using Android.Content;
using AndroidX.Fragment.App;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;
using Android.App;

namespace SpendingTracker.Views
{
	public class DatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        EventHandler<DatePickerDialog.DateSetEventArgs> dateEventHandler;
		DateTime defaultDate;

        public DatePickerFragment (EventHandler<DatePickerDialog.DateSetEventArgs> dateEventHandler, DateTime defaultDate)
        {
            this.dateEventHandler = dateEventHandler;
			this.defaultDate = defaultDate;
			// Retaining the instance keeps the handler and date, which are never written to a
			// bundle, across configuration changes.
			this.RetainInstance = true;
        }

        public override Dialog OnCreateDialog (Bundle savedInstanceState)
        {
			// DateTime months run 1 to 12 but the dialog expects 0 to 11, so March (3) is passed
			// as 2.
			DatePickerDialog dialog = new DatePickerDialog (Activity, Resource.Style.AlertDialogStyles, dateEventHandler, defaultDate.Year, defaultDate.Month - 1, defaultDate.Day);

			dialog.SetCancelable (true);

            return dialog;
        }

		public void OnDateSet (DatePicker view, int year, int month, int day)
		{
            return;
		}
    }
}
