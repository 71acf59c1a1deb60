// Stand-in for Android.Content.Context (Android host): the base of activities and applications.
using System;
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public abstract partial class Context : Java.Lang.Object
	{
		protected Context ()
		{
		}

		public virtual Android.Content.Res.AssetManager Assets => Android.Content.Res.AssetManager.Instance;

		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
