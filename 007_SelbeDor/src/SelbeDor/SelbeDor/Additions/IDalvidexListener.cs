/*
 * Binds the Java interface DalvidexListener, whose two callbacks each receive a LocationContext.
 * IDalvidexListenerInvoker in SelbeDor is named to wrap Java implementations and provide their JNI
 * handlers.
 */
using System;
using Android.Runtime;
using Java;

namespace Com.Dalvidex
{
	[global::Android.Runtime.Register ("com/dalvidex/DalvidexListener", "", "Com.Dalvidex.IDalvidexListenerInvoker")]
	public interface IDalvidexListener : global::Android.Runtime.IJavaObject, global::System.IDisposable
	{

		/// <summary>
		/// p0 arrives as a Java LocationContext and is exposed to managed code as ILocationContext.
		/// </summary>
		[global::Android.Runtime.Register ("onEnteredDalvidexLocation", "(Lcom/dalvidex/LocationContext;)V", "GetOnEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_Handler:Com.Dalvidex.IDalvidexListenerInvoker, SelbeDor")]
		void OnEnteredDalvidexLocation (global::Com.Dalvidex.ILocationContext p0);

		[global::Android.Runtime.Register ("onExitedDalvidexLocation", "(Lcom/dalvidex/LocationContext;)V", "GetOnExitedDalvidexLocation_Lcom_dalvidex_LocationContext_Handler:Com.Dalvidex.IDalvidexListenerInvoker, SelbeDor")]
		void OnExitedDalvidexLocation (global::Com.Dalvidex.ILocationContext p0);
	}
}
