// Stand-in for Android.OS.Handler (Android host): posts work to a looper's thread.
using System;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Handler", DoNotGenerateAcw = true)]
	public partial class Handler : Java.Lang.Object
	{
		readonly Looper looper;

		public Handler () : this (Looper.MainLooper)
		{
		}

		public Handler (Looper looper)
		{
			this.looper = looper;
		}

		public Looper Looper => looper;

		public bool Post (Action action)
		{
			looper.Enqueue (action);
			return true;
		}

		public bool PostDelayed (Action action, long delayMillis)
		{
			Task.Delay (TimeSpan.FromMilliseconds (delayMillis)).ContinueWith (_ => looper.Enqueue (action));
			return true;
		}
	}
}
