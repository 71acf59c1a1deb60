// Stand-in for Android.Text.Format.DateFormat: the device's short date format (its culture's).
using Android.Content;

namespace Android.Text.Format
{
	public partial class DateFormat : Java.Lang.Object
	{
		public static Java.Text.DateFormat GetDateFormat (Context context) => new Java.Text.DateFormat ();
	}
}
