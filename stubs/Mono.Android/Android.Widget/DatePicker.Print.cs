// Part of the stand-in for Android.Widget.DatePicker: the screen print shows its date (yyyy-MM-dd, as `type ID` takes it).
namespace Android.Widget
{
	public partial class DatePicker : AndroidHost.IPrintable
	{
		public string PrintText => $"{Year:0000}-{Month + 1:00}-{DayOfMonth:00}";
	}
}
