using System;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.Internal.Button
{
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/internal/button/DialogActionButton", DoNotGenerateAcw=true)]
	public sealed class DialogActionButton : global::AndroidX.AppCompat.Widget.AppCompatButton
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/internal/button/DialogActionButton", typeof (DialogActionButton));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal DialogActionButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
