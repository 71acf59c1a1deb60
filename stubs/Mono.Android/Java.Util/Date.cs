// Stand-in for Java.Util.Date: milliseconds since 1970, its own Java side.
using Android.Runtime;

namespace Java.Util
{
	[Register ("java/util/Date", DoNotGenerateAcw = true)]
	public partial class Date : Java.Lang.Object
	{
		public Date () : this (System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ())
		{
		}

		public Date (long date)
		{
			Time = date;
		}

		public virtual long Time { get; set; }
	}
}
