// Stand-in for AndroidX.AppCompat.Widget.AppCompatButton (Android host): a button.
using System;
using Android.Runtime;

namespace AndroidX.AppCompat.Widget
{
	[Register ("androidx/appcompat/widget/AppCompatButton", DoNotGenerateAcw = true)]
	public partial class AppCompatButton : Android.Widget.Button
	{
		public AppCompatButton (Android.Content.Context context) : base (context)
		{
		}

		protected AppCompatButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
