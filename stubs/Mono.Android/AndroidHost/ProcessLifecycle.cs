// Part of the Android host stand-in: the app process's lifecycle (ProcessLifecycleOwner) — started when its first
// activity starts, stopped when the last started one stops.
using System.Collections.Generic;
using Android.App;
using AndroidX.Lifecycle;

namespace AndroidHost
{
	public static class ProcessLifecycle
	{
		static readonly HashSet<Activity> started = new HashSet<Activity> ();

		internal static void Started (Activity activity)
		{
			if (started.Add (activity) && started.Count == 1)
				Registry.MoveTo (Lifecycle.State.Started);
		}

		internal static void Stopped (Activity activity)
		{
			if (started.Remove (activity) && started.Count == 0)
				Registry.MoveTo (Lifecycle.State.Created);
		}

		static LifecycleRegistry Registry => (LifecycleRegistry) ProcessLifecycleOwner.Get ().Lifecycle;
	}
}
