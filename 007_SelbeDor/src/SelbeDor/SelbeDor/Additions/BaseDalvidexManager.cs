/*
 * Concrete wrapper registered to the Java class BaseDalvidexManager that binds existing Java
 * handles. Its ThresholdType reports the wrapper's own type, and no Java callable wrapper is
 * generated for it.
 */
using System;
using Android.Runtime;

namespace Com.Dalvidex.Internal
{
	[global::Android.Runtime.Register ("com/dalvidex/internal/BaseDalvidexManager", DoNotGenerateAcw=true)]
	internal class BaseDalvidexManagerInvoker : global::Com.Dalvidex.Internal.BaseDalvidexManager {
		public BaseDalvidexManagerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BaseDalvidexManagerInvoker); }
		}
	}
}
