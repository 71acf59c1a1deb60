// Stand-in for Android.OS.Handler (Android host): posts work to its looper's thread (the host's UI thread).
using System;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Handler", DoNotGenerateAcw = true)]
	public partial class Handler : Java.Lang.Object
	{
		public Handler ()
		{
		}

		public Handler (Looper looper)
		{
		}

		public bool Post (Action action)
		{
			AndroidHost.Host.Ui.Post (action);
			return true;
		}

		public bool PostDelayed (Action action, long delayMillis)
		{
			var ui = AndroidHost.Host.Ui;
			Task.Delay ((int) delayMillis).ContinueWith (_ => ui.Post (action));
			return true;
		}
	}
}
