// Stand-in for Java.Text.DateFormat: formats a date in the current culture's short pattern.
using System;

namespace Java.Text
{
	public partial class DateFormat : Java.Lang.Object
	{
		public string Format (Java.Util.Date date) => DateTimeOffset.FromUnixTimeMilliseconds (date.Time).LocalDateTime.ToShortDateString ();
	}
}
