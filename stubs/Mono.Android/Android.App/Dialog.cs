// Stand-in for Android.App.Dialog: a dialog window. A C# dialog is its own Java side and is recorded as the screen's
// open dialog when shown; a bound library dialog (MaterialDialog) shows through its Java side ("show.()V").
using System;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace Android.App
{
	[Register ("android/app/Dialog", DoNotGenerateAcw = true)]
	public partial class Dialog : Java.Lang.Object, Android.Content.IDialogInterface
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("android/app/Dialog", typeof (Dialog));

		public Dialog (Android.Content.Context context)
		{
			Context = context;
		}

		public Dialog (Android.Content.Context context, int themeResId) : this (context)
		{
		}

		protected Dialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Android.Content.Context Context { get; }
		public View ContentView { get; private set; }
		public string TitleText { get; private set; }
		public bool Cancelable { get; private set; } = true;
		public Window Window { get; } = new Window ();
		public bool IsShowing => JavaSide.Screen.IsOpen (this);

		internal DialogFragment Owner { get; set; }
		Android.Content.IDialogInterfaceOnShowListener showListener;

		public void SetOnShowListener (Android.Content.IDialogInterfaceOnShowListener listener) => showListener = listener;

		public virtual void SetContentView (View view) => ContentView = view;
		public void SetContentView (int layoutResID) => ContentView = new LayoutInflater (Context).Inflate (layoutResID, null);
		public void SetTitle (string title) => TitleText = title;
		public void SetCancelable (bool flag) => Cancelable = flag;
		public void SetCanceledOnTouchOutside (bool cancel) { }
		public virtual View FindViewById (int id) => ContentView?.FindViewById (id);
		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);

		// Back on the device while the dialog shows: a cancelable dialog goes away.
		public virtual void Cancel ()
		{
			var owner = Owner;
			Owner = null;
			Dismiss ();
			owner?.DialogClosed (this, true);
		}

		public virtual void Show ()
		{
			if (JavaSide.Vm.IsOwnJavaSide (this)) {
				JavaSide.Screen.OpenDialog = this;
				showListener?.OnShow (this);
			} else
				_members.InstanceMethods.InvokeVirtualVoidMethod ("show.()V", this, null);
		}

		public virtual void Dismiss ()
		{
			if (JavaSide.Vm.IsOwnJavaSide (this)) {
				JavaSide.Screen.Close (this);
				var owner = Owner;
				Owner = null;
				owner?.DialogClosed (this, false);
			} else
				_members.InstanceMethods.InvokeVirtualVoidMethod ("dismiss.()V", this, null);
		}
	}
}
