// Stand-in for Android.App.DatePickerDialog: a dialog around a DatePicker (id "date_picker"); positive sets the date.
using System;
using Android.Content;
using Android.Widget;

namespace Android.App
{
	public partial class DatePickerDialog : AlertDialog
	{
		public DatePickerDialog (Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base (context)
		{
			DatePicker = new DatePicker (context);
			DatePicker.Init (year, month, dayOfMonth, null);
			DatePicker.Id = AndroidHost.Host.Resources.TryId ("id", "date_picker", out var id) ? id : 0;
			SetContentView (DatePicker);
			PositiveButton = ("OK", (s, e) => {
				listener?.OnDateSet (DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
				DateSet?.Invoke (this, new DateSetEventArgs (DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
			});
			NegativeButton = ("Cancel", null);
		}

		public DatePickerDialog (Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : this (context, (IOnDateSetListener) null, year, monthOfYear, dayOfMonth)
		{
			DateSet += callBack;
		}

		public DatePicker DatePicker { get; }

		public event EventHandler<DateSetEventArgs> DateSet;

		public void UpdateDate (int year, int month, int dayOfMonth) => DatePicker.UpdateDate (year, month, dayOfMonth);

		public partial interface IOnDateSetListener : Android.Runtime.IJavaObject
		{
			void OnDateSet (DatePicker view, int year, int month, int dayOfMonth);
		}

		public partial class DateSetEventArgs : EventArgs
		{
			public DateSetEventArgs (int year, int month, int dayOfMonth)
			{
				Year = year;
				Month = month;
				DayOfMonth = dayOfMonth;
			}

			public int Year { get; }
			public int Month { get; }
			public int DayOfMonth { get; }
			public DateTime Date => new DateTime (Year, Month + 1, DayOfMonth);
		}
	}
}
