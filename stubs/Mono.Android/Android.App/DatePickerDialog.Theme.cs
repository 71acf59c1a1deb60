// Part of the stand-in for Android.App.DatePickerDialog: the themed constructor.
using Android.Content;

namespace Android.App
{
	public partial class DatePickerDialog
	{
		public DatePickerDialog (Context context, int themeResId, System.EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : this (context, callBack, year, monthOfYear, dayOfMonth)
		{
		}

		public DatePickerDialog (Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : this (context, listener, year, monthOfYear, dayOfMonth)
		{
		}
	}
}
