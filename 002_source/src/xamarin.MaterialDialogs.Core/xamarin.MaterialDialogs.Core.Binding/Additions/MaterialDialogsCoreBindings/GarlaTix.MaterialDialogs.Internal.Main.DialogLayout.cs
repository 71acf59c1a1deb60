using System;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.Internal.Main
{
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/internal/main/DialogLayout", DoNotGenerateAcw=true)]
	public sealed class DialogLayout : global::Android.Widget.FrameLayout
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/internal/main/DialogLayout", typeof (DialogLayout));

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

		internal DialogLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
