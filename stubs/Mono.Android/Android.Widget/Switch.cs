// Stand-in for Android.Widget.Switch: an on/off switch.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/Switch", DoNotGenerateAcw = true)]
	public partial class Switch : CompoundButton
	{
		public Switch (Context context) : base (context)
		{
		}

		public Switch (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}
}
