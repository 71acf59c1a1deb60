/*
 * Concrete managed peer for the abstract BaseSubLayout, used to wrap a Java instance of that class
 * when no managed subclass is known. It supplies the one abstract member, OnLayout, by forwarding
 * it to Java.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.Internal.Main
{
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/internal/main/BaseSubLayout", DoNotGenerateAcw=true)]
	internal unsafe class BaseSubLayoutInvoker : global::GarlaTix.MaterialDialogs.Internal.Main.BaseSubLayout
	{
		/// <summary>
		/// Uses the same Java class name as BaseSubLayout but maps it to this invoker type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/internal/main/BaseSubLayout", typeof (BaseSubLayoutInvoker));

		public BaseSubLayoutInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[Register ("onLayout", "(ZIIII)V", "GetOnLayout_ZIIIIHandler")]
		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			// InvokeAbstractVoidMethod dispatches virtually, so the Java object's own onLayout
			// runs; the arguments are the changed flag and then the left, top, right and bottom
			// edges in that order.
			var __a = stackalloc JniArgumentValue [5];
			__a [0] = new JniArgumentValue (changed);
			__a [1] = new JniArgumentValue (l);
			__a [2] = new JniArgumentValue (t);
			__a [3] = new JniArgumentValue (r);
			__a [4] = new JniArgumentValue (b);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("onLayout.(ZIIII)V", this, __a);
		}
	}
}
