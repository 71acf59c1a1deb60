// Stand-in for Android.Widget.RadioButton (Android host): a radio button.
using System;
using Android.Runtime;

namespace Android.Widget
{
	[Register ("android/widget/RadioButton", DoNotGenerateAcw = true)]
	public partial class RadioButton : CompoundButton
	{
		public RadioButton (Android.Content.Context context) : base (context)
		{
		}

		public RadioButton (Android.Content.Context context, Android.Util.IAttributeSet attrs) : base (context, attrs)
		{
		}
	}
}
