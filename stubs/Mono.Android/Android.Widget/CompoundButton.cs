// Stand-in for Android.Widget.CompoundButton (Android host): a two-state button.
using System;
using Android.Runtime;

namespace Android.Widget
{
	[Register ("android/widget/CompoundButton", DoNotGenerateAcw = true)]
	public abstract partial class CompoundButton : Button
	{
		protected CompoundButton (Android.Content.Context context) : base (context)
		{
		}

		protected CompoundButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
