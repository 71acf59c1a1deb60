using System;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.Internal.List
{
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/internal/list/DialogRecyclerView", DoNotGenerateAcw=true)]
	public sealed class DialogRecyclerView : global::AndroidX.RecyclerView.Widget.RecyclerView
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/internal/list/DialogRecyclerView", typeof (DialogRecyclerView));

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

		internal DialogRecyclerView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
