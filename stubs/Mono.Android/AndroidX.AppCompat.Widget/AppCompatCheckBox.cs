// Stand-in for AndroidX.AppCompat.Widget.AppCompatCheckBox (Android host): a check box.
using System;
using Android.Runtime;

namespace AndroidX.AppCompat.Widget
{
	[Register ("androidx/appcompat/widget/AppCompatCheckBox", DoNotGenerateAcw = true)]
	public partial class AppCompatCheckBox : Android.Widget.CheckBox
	{
		public AppCompatCheckBox (Android.Content.Context context) : base (context)
		{
		}

		protected AppCompatCheckBox (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
