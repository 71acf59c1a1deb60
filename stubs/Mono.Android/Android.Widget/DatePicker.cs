// Stand-in for Android.Widget.DatePicker: a date (month 0-based, as on Android); `type ID 2024-05-31` sets it.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class DatePicker : FrameLayout
	{
		IOnDateChangedListener listener;

		public DatePicker (Context context) : base (context)
		{
			var now = DateTime.Today;
			Year = now.Year;
			Month = now.Month - 1;
			DayOfMonth = now.Day;
		}

		public DatePicker (Context context, IAttributeSet attrs) : this (context)
		{
		}

		public int Year { get; private set; }
		public int Month { get; private set; }
		public int DayOfMonth { get; private set; }
		public long MinDate { get; set; }
		public long MaxDate { get; set; }

		public void Init (int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
		{
			Year = year;
			Month = monthOfYear;
			DayOfMonth = dayOfMonth;
			listener = onDateChangedListener;
		}

		public void UpdateDate (int year, int month, int dayOfMonth)
		{
			Year = year;
			Month = month;
			DayOfMonth = dayOfMonth;
			listener?.OnDateChanged (this, year, month, dayOfMonth);
		}

		public partial interface IOnDateChangedListener : Android.Runtime.IJavaObject
		{
			void OnDateChanged (DatePicker view, int year, int monthOfYear, int dayOfMonth);
		}
	}
}
