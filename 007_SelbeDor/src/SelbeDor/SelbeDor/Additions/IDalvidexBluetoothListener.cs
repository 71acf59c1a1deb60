/*
 * Binds the Java interface DalvidexBluetoothListener, which has two no-argument callbacks. The
 * Register attributes name IDalvidexBluetoothListenerInvoker in SelbeDor to wrap Java
 * implementations and supply each method's JNI handler.
 */
using System;
using Android.Runtime;

namespace Com.Dalvidex
{
	[global::Android.Runtime.Register ("com/dalvidex/DalvidexBluetoothListener", "", "Com.Dalvidex.IDalvidexBluetoothListenerInvoker")]
	public interface IDalvidexBluetoothListener : global::Android.Runtime.IJavaObject, global::System.IDisposable
	{

		[global::Android.Runtime.Register ("onBluetoothStart", "()V", "GetOnBluetoothStartHandler:Com.Dalvidex.IDalvidexBluetoothListenerInvoker, SelbeDor")]
		void OnBluetoothStart ();

		[global::Android.Runtime.Register ("onBluetoothStop", "()V", "GetOnBluetoothStopHandler:Com.Dalvidex.IDalvidexBluetoothListenerInvoker, SelbeDor")]
		void OnBluetoothStop ();
	}
}
