// Stand-in for Android.App.Dialog: a dialog window. A C# dialog is its own Java side and is recorded as the screen's
// open dialog when shown; a bound library dialog (MaterialDialog) shows through its Java side ("show.()V").
using System;
using Android.Runtime;
using Java.Interop;

namespace Android.App
{
	[Register ("android/app/Dialog", DoNotGenerateAcw = true)]
	public partial class Dialog : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("android/app/Dialog", typeof (Dialog));

		public Dialog (Android.Content.Context context)
		{
			Context = context;
		}

		protected Dialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Android.Content.Context Context { get; }

		public virtual void Show ()
		{
			if (JavaSide.Vm.IsOwnJavaSide (this))
				JavaSide.Screen.OpenDialog = this;
			else
				_members.InstanceMethods.InvokeVirtualVoidMethod ("show.()V", this, null);
		}

		public virtual void Dismiss ()
		{
			if (JavaSide.Vm.IsOwnJavaSide (this)) {
				if (JavaSide.Screen.OpenDialog == this)
					JavaSide.Screen.OpenDialog = null;
			} else
				_members.InstanceMethods.InvokeVirtualVoidMethod ("dismiss.()V", this, null);
		}
	}
}
