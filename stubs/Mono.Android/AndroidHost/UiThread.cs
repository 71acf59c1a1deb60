// Part of the Android host stand-in: the app's main (UI) thread, a message loop with its SynchronizationContext, so that
// Activity.RunOnUiThread, Handler and TaskScheduler.FromCurrentSynchronizationContext() run their work on it.
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace AndroidHost
{
	public sealed class UiThread : SynchronizationContext
	{
		readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
		readonly Thread thread;
		long posted, done;

		public UiThread ()
		{
			thread = new Thread (Loop) { IsBackground = true, Name = "main" };
			thread.Start ();
		}

		public static UiThread Current { get; internal set; }

		public bool IsCurrent => Thread.CurrentThread == thread;

		// The first exception an app callback threw on the UI thread (a crash); the Device reports and clears it.
		public Exception Crash { get; set; }

		// True when nothing is queued or running on the UI thread.
		public bool IsIdle => Interlocked.Read (ref posted) == Interlocked.Read (ref done);

		public long Processed => Interlocked.Read (ref done);

		void Loop ()
		{
			SetSynchronizationContext (this);
			foreach (var action in queue.GetConsumingEnumerable ()) {
				try {
					action ();
				} catch (Exception e) {
					Crash ??= e;
					Console.Error.WriteLine ("UI thread: " + e);
					// An app's unhandled-exception handler runs; unless it handles the exception, the process dies.
					if (Android.Runtime.AndroidEnvironment.RaiseUnhandled (e) == false) {
						try {
							Host.Kill ();
						} catch (Exception inner) {
							Console.Error.WriteLine ("Killing the app: " + inner);
						}
					}
				} finally {
					Interlocked.Increment (ref done);
				}
			}
		}

		public override void Post (SendOrPostCallback d, object state)
		{
			Interlocked.Increment (ref posted);
			bool added;
			try {
				added = queue.TryAdd (() => d (state));
			} catch (InvalidOperationException) {
				added = false;  // the thread has ended: the work is dropped, as a Handler on a dead thread drops it
			}
			if (!added)
				Interlocked.Increment (ref done);
		}

		public void Post (Action action) => Post (_ => action (), null);

		// Runs the action on the UI thread and waits for it; its exception is rethrown to the caller.
		public override void Send (SendOrPostCallback d, object state)
		{
			if (IsCurrent) {
				d (state);
				return;
			}
			Exception error = null;
			using var finished = new ManualResetEventSlim ();
			Interlocked.Increment (ref posted);
			queue.Add (() => {
				try { d (state); } catch (Exception e) { error = e; } finally { finished.Set (); }
			});
			finished.Wait ();
			if (error != null)
				ExceptionDispatchInfo.Capture (error).Throw ();
		}

		public void Send (Action action) => Send (_ => action (), null);

		public override SynchronizationContext CreateCopy () => this;

		public void Stop () => queue.CompleteAdding ();
	}
}
