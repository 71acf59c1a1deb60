// Stand-in for Android.OS.Looper (Android host): a thread running a message queue. The main looper is the app's
// UI thread (AndroidHost.UiThread: the one the host started the app on, or one started on first use).
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Looper", DoNotGenerateAcw = true)]
	public sealed partial class Looper : Java.Lang.Object
	{
		static readonly object gate = new object ();
		static readonly ConditionalWeakTable<AndroidHost.UiThread, Looper> loopers = new ConditionalWeakTable<AndroidHost.UiThread, Looper> ();

		readonly AndroidHost.UiThread thread;

		Looper (AndroidHost.UiThread thread)
		{
			this.thread = thread;
		}

		public static Looper MainLooper {
			get {
				lock (gate) {
					var ui = AndroidHost.UiThread.Current ??= new AndroidHost.UiThread ();
					return loopers.GetValue (ui, t => new Looper (t));
				}
			}
		}

		public static Looper MyLooper () => AndroidHost.UiThread.Current?.IsCurrent == true ? MainLooper : null;

		internal void Enqueue (Action action) => thread.Post (action);

		internal bool IsCurrentThread => thread.IsCurrent;
	}
}
