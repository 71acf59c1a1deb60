// Stand-in for Java.Lang.Object (Mono.Android): the managed peer of a Java object. A C# object created with new
// (an app's callback, activity, ...) is its own Java side in the fake JNI; a bound wrapper gets its handle from the
// Java side (see JavaSide.Vm).
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public partial class Object : IJavaObject, IJavaPeerable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		IntPtr handle;

		public Object ()
		{
			SetHandle (JavaSide.Vm.ToHandle (this), JniHandleOwnership.TransferLocalRef);
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle != IntPtr.Zero)
				SetHandle (handle, transfer);
		}

		public IntPtr Handle => handle;

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => typeof (Object);

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			JavaSide.Vm.SetPeer (value, this);
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (handle != IntPtr.Zero)
				JavaSide.Vm.RemovePeer (handle, this);
			handle = IntPtr.Zero;
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
			(T) JavaSide.Vm.GetObject (handle, typeof (T));

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
			(T) JavaSide.Vm.GetObject (handle, typeof (T));

		public static object GetObject (IntPtr handle, JniHandleOwnership transfer, Type type) => JavaSide.Vm.GetObject (handle, type);

		// Java's toString() of the Java side; a C# object that is its own Java side answers like any C# object.
		public override string ToString () =>
			handle == IntPtr.Zero || JavaSide.Vm.IsOwnJavaSide (this) ? base.ToString () : JavaSide.Vm.FromHandle (handle).ToString ();

		public static explicit operator string (Object value) => value?.ToString ();
	}
}
