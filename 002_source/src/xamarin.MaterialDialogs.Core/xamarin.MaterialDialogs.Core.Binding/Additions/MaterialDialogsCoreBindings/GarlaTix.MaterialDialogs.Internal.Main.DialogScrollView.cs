using System;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.Internal.Main
{
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/internal/main/DialogScrollView", DoNotGenerateAcw=true)]
	public sealed class DialogScrollView : global::Android.Widget.ScrollView
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/internal/main/DialogScrollView", typeof (DialogScrollView));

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

		internal DialogScrollView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
