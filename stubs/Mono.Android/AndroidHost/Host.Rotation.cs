// Part of the Android host stand-in: the phone turned (a configuration change). The orientation flips, the display's
// width and height swap, and the top activity is destroyed and created again, as Android does for an activity that
// does not handle the change itself (saved state is not restored on the Device); one below it, when it comes back.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.Res;

namespace AndroidHost
{
	public static partial class Host
	{
		// Activities below the top made in the other orientation: each is created again when it comes back.
		static readonly HashSet<Activity> turned = new HashSet<Activity> ();

		public static void Rotate ()
		{
			var resources = Android.Content.Res.Resources.Instance;
			resources.Configuration.Orientation = resources.Configuration.Orientation == Orientation.Portrait ? Orientation.Landscape : Orientation.Portrait;
			(resources.DisplayMetrics.WidthPixels, resources.DisplayMetrics.HeightPixels) = (resources.DisplayMetrics.HeightPixels, resources.DisplayMetrics.WidthPixels);
			foreach (var below in Activities.Take (Activities.Count - 1))
				if (!turned.Remove (below))
					turned.Add (below);
			var old = Top;
			if (old == null)
				return;
			old.PerformPause ();
			old.PerformStop ();
			Recreate (old);
		}

		// An activity back on top after the phone turned is destroyed and created again (true), else it restarts (false).
		static bool RecreateIfTurned (Activity activity)
		{
			if (!turned.Remove (activity))
				return false;
			Recreate (activity);
			return true;
		}

		static void Recreate (Activity old)
		{
			var index = Activities.IndexOf (old);
			Activities.Remove (old);
			JavaSide.Screen.CloseOwnedBy (old);
			old.PerformDestroy ();
			var activity = (Activity) Activator.CreateInstance (old.GetType ());
			Activities.Insert (index, activity);
			activity.PerformCreate (old.Intent);
		}

		// A phone starts held upright.
		static void Upright ()
		{
			var resources = Android.Content.Res.Resources.Instance;
			if (resources.Configuration.Orientation != Orientation.Portrait)
				Rotate ();
			turned.Clear ();
		}
	}
}
