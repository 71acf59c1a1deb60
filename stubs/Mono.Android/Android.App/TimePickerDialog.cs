// Stand-in for Android.App.TimePickerDialog: a time dialog; positive sets the time.
using System;
using Android.Content;

namespace Android.App
{
	public partial class TimePickerDialog : AlertDialog
	{
		public TimePickerDialog (Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base (context)
		{
			Hour = hourOfDay;
			Minute = minute;
			PositiveButton = ("OK", (s, e) => callBack?.Invoke (this, new TimeSetEventArgs (Hour, Minute)));
			NegativeButton = ("Cancel", null);
		}

		public int Hour { get; set; }
		public int Minute { get; set; }

		public partial class TimeSetEventArgs : EventArgs
		{
			public TimeSetEventArgs (int hourOfDay, int minute)
			{
				HourOfDay = hourOfDay;
				Minute = minute;
			}

			public int HourOfDay { get; }
			public int Minute { get; }
		}
	}
}
