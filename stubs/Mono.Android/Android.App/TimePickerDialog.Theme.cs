// Part of the stand-in for Android.App.TimePickerDialog: the themed constructor.
using System;
using Android.Content;

namespace Android.App
{
	public partial class TimePickerDialog
	{
		public TimePickerDialog (Context context, int themeResId, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : this (context, callBack, hourOfDay, minute, is24HourView)
		{
		}
	}
}
