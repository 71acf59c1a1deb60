// Stand-in for Android.Graphics.PaintFlagsDrawFilter.
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/PaintFlagsDrawFilter", DoNotGenerateAcw = true)]
	public partial class PaintFlagsDrawFilter : DrawFilter
	{
		public PaintFlagsDrawFilter (PaintFlags clearBits, PaintFlags setBits)
		{
		}
	}
}
