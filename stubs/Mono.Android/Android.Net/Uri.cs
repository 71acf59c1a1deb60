// Stand-in for Android.Net.Uri: a parsed URI string.
using Android.Runtime;

namespace Android.Net
{
	[Register ("android/net/Uri", DoNotGenerateAcw = true)]
	public partial class Uri : Java.Lang.Object
	{
		readonly string value;

		Uri (string value)
		{
			this.value = value;
		}

		public static Uri Parse (string uriString) => new Uri (uriString);

		public override string ToString () => value;
	}
}
