// Part of the stand-in for Android.OS.Handler: runnables, and removing work not yet run.
using System;
using System.Collections.Generic;

namespace Android.OS
{
	public partial class Handler
	{
		readonly HashSet<object> removed = new HashSet<object> ();

		public bool Post (Java.Lang.IRunnable r) => Post (() => RunUnlessRemoved (r));

		public bool PostDelayed (Java.Lang.IRunnable r, long delayMillis)
		{
			lock (removed)
				removed.Remove (r);
			return PostDelayed (() => RunUnlessRemoved (r), delayMillis);
		}

		public void RemoveCallbacks (Java.Lang.IRunnable r)
		{
			lock (removed)
				removed.Add (r);
		}

		public void RemoveCallbacks (Action action)
		{
			lock (removed)
				removed.Add (action);
		}

		public void RemoveCallbacksAndMessages (Java.Lang.Object token) { }

		void RunUnlessRemoved (Java.Lang.IRunnable r)
		{
			lock (removed)
				if (removed.Contains (r))
					return;
			r.Run ();
		}
	}
}
