// Stand-in for Java.Util.UUID: a 128-bit id from two longs.
using Android.Runtime;

namespace Java.Util
{
	[Register ("java/util/UUID", DoNotGenerateAcw = true)]
	public sealed partial class UUID : Java.Lang.Object
	{
		readonly long most, least;

		public UUID (long mostSigBits, long leastSigBits)
		{
			most = mostSigBits;
			least = leastSigBits;
		}

		public override string ToString ()
		{
			var h = most.ToString ("x16") + least.ToString ("x16");
			return $"{h.Substring (0, 8)}-{h.Substring (8, 4)}-{h.Substring (12, 4)}-{h.Substring (16, 4)}-{h.Substring (20)}";
		}
	}
}
