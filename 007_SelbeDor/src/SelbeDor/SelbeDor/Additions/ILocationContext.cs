/*
 * Binds the Java interface LocationContext. It gives managed code a location's name, partner
 * listing ID, Cyrotia location ID, a writable dismissed-by-user flag and a Runnable update
 * listener, with ILocationContextInvoker wrapping Java implementations.
 */
using System;
using Android.Runtime;
using Java;

namespace Com.Dalvidex
{
	[global::Android.Runtime.Register ("com/dalvidex/LocationContext", "", "Com.Dalvidex.ILocationContextInvoker")]
	public interface ILocationContext : global::Android.Runtime.IJavaObject, global::System.IDisposable
	{

		/// <summary>
		/// Backed by a Java getter and setter pair that use boolean (Z) signatures.
		/// </summary>
		bool DismissedByUser {
			[global::Android.Runtime.Register ("getDismissedByUser", "()Z", "GetGetDismissedByUserHandler:Com.Dalvidex.ILocationContextInvoker, SelbeDor")]
			get;
			[global::Android.Runtime.Register ("setDismissedByUser", "(Z)V", "GetSetDismissedByUser_ZHandler:Com.Dalvidex.ILocationContextInvoker, SelbeDor")]
			set;
		}

		string LocationName {
			[global::Android.Runtime.Register ("getLocationName", "()Ljava/lang/String;", "GetGetLocationNameHandler:Com.Dalvidex.ILocationContextInvoker, SelbeDor")] get;
		}

		string PartnerListingId {
			[global::Android.Runtime.Register ("getPartnerListingId", "()Ljava/lang/String;", "GetGetPartnerListingIdHandler:Com.Dalvidex.ILocationContextInvoker, SelbeDor")] get;
		}

		/// <summary>
		/// Typed as Java.Lang.Integer because the Java getter returns a boxed Integer, which can be
		/// null rather than a number.
		/// </summary>
		global::Java.Lang.Integer CyrotiaLocationId {
			[global::Android.Runtime.Register ("getCyrotiaLocationId", "()Ljava/lang/Integer;", "GetGetCyrotiaLocationIdHandler:Com.Dalvidex.ILocationContextInvoker, SelbeDor")] get;
		}

		/// <summary>
		/// The listener must be a Java Runnable, so managed callers pass a Java.Lang.IRunnable
		/// implementation.
		/// </summary>
		[global::Android.Runtime.Register ("setUpdateListener", "(Ljava/lang/Runnable;)V", "GetSetUpdateListener_Ljava_lang_Runnable_Handler:Com.Dalvidex.ILocationContextInvoker, SelbeDor")]
		void SetUpdateListener (global::Java.Lang.IRunnable p0);
	}
}
