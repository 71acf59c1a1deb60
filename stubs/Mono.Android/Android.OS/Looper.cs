// Stand-in for Android.OS.Looper (Android host): a thread running a message queue. The main looper is the app's
// UI thread, started on first use.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Looper", DoNotGenerateAcw = true)]
	public sealed partial class Looper : Java.Lang.Object
	{
		[ThreadStatic]
		static Looper current;

		static readonly Lazy<Looper> main = new Lazy<Looper> (() => new Looper ("main"));

		readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
		readonly Thread thread;

		Looper (string name)
		{
			thread = new Thread (loop) { IsBackground = true, Name = name };
			thread.Start ();
		}

		void loop ()
		{
			current = this;
			foreach (var action in queue.GetConsumingEnumerable ()) {
				try {
					action ();
				} catch (Exception e) {
					Console.Error.WriteLine ("Uncaught exception on " + thread.Name + ": " + e);
				}
			}
		}

		public static Looper MainLooper => main.Value;

		public static Looper MyLooper () => AndroidHost.Host.Ui?.IsCurrent == true ? MainLooper : current;

		// While the host runs an app, the main looper is the host's UI thread (one UI thread).
		internal void Enqueue (Action action)
		{
			if (this == main.Value && AndroidHost.Host.Ui != null)
				AndroidHost.Host.Ui.Post (action);
			else
				queue.Add (action);
		}

		internal bool IsCurrentThread => this == main.Value && AndroidHost.Host.Ui != null ? AndroidHost.Host.Ui.IsCurrent : current == this;
	}
}
