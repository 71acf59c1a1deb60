// Part of the Android host stand-in: the "system" side of a running app — it starts the app ([Application] class, then
// the [Activity(MainLauncher = true)] activity), keeps the activity back stack with the lifecycle calls in order,
// launch modes and NoHistory, and records what the screen shows besides the views (toasts, intents sent outside the app).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace AndroidHost
{
	public static partial class Host
	{
		public static AppResources Resources { get; private set; }
		public static Application App { get; private set; }
		public static UiThread Ui => UiThread.Current;
		public static string DataDir => JavaSide.AppData.Directory;
		public static List<Activity> Activities { get; } = new List<Activity> ();
		public static List<string> Toasts { get; } = new List<string> ();
		public static List<Intent> ExternalIntents { get; } = new List<Intent> ();
		public static bool Killed { get; private set; }

		public static Activity Top => Activities.LastOrDefault ();

		// Starts the app in the given assembly, as a launcher tap does. dataDir holds its private files; beforeLaunch runs
		// on the UI thread once the Application object is created, before the launcher activity.
		public static void Start (Assembly app, string dataDir, Action beforeLaunch = null)
		{
			Stop ();
			Upright ();
			Killed = false;
			JavaSide.AppData.Directory = dataDir;
			Directory.CreateDirectory (dataDir);
			// The app's preferences and its Personal folder (Android: /data/data/<package>/files) are in the data dir.
			JavaSide.AppData.Directory = dataDir;
			// (.NET's UserProfile is $HOME, its Personal folder $XDG_DOCUMENTS_DIR: both the files dir, as on Android)
			var files = Directory.CreateDirectory (Path.Combine (dataDir, "files")).FullName;
			Environment.SetEnvironmentVariable ("HOME", files);
			Environment.SetEnvironmentVariable ("XDG_DOCUMENTS_DIR", files);
			Resources = new AppResources (app);
			var appDir = Path.GetDirectoryName (app.Location);
			Android.Content.Res.AssetManager.Folder = Path.Combine (appDir, "Assets");
			UiThread.Current = new UiThread ();
			Ui.Send (() => {
				var appType = app.GetTypes ().FirstOrDefault (t => t.GetCustomAttribute<ApplicationAttribute> () != null && typeof (Application).IsAssignableFrom (t));
				App = appType == null ? new Application ()
					: appType.GetConstructor (Type.EmptyTypes) != null ? (Application) Activator.CreateInstance (appType)
					: (Application) Activator.CreateInstance (appType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }, null);
				Application.Context = App;
				App.OnCreate ();
				beforeLaunch?.Invoke ();
				Launcher = app.GetTypes ().FirstOrDefault (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true)
					?? throw new InvalidOperationException ("The app has no [Activity(MainLauncher = true)]");
				Launch (new Intent (App, Launcher));
			});
		}

		// The app's [Activity(MainLauncher = true)].
		public static Type Launcher { get; private set; }

		public static void Stop ()
		{
			if (Ui == null)
				return;
			try {
				Ui.Send (Kill);
			} catch (Exception e) {
				// The process goes anyway (an app callback failing on the way out).
				Console.Error.WriteLine ("Stopping the app: " + e);
			}
			Ui.Stop ();
			UiThread.Current = null;
			Android.Runtime.AndroidEnvironment.Reset ();
			Toasts.Clear ();
			ExternalIntents.Clear ();
			JavaSide.Screen.Clear ();
		}

		public static void StartActivity (Context from, Intent intent)
		{
			if (intent.ComponentType == null) {
				ExternalIntents.Add (intent);
				return;
			}
			Ui.Post (() => Launch (intent));
		}

		static void Launch (Intent intent)
		{
			if (Killed)
				return;
			var attribute = intent.ComponentType.GetCustomAttribute<ActivityAttribute> ();
			var existing = Activities.LastOrDefault (a => a.GetType () == intent.ComponentType && !a.IsFinishing);
			var singleTask = attribute?.LaunchMode == Android.Content.PM.LaunchMode.SingleTask || attribute?.LaunchMode == Android.Content.PM.LaunchMode.SingleTop && existing == Top;
			if (existing != null && (singleTask || (intent.Flags & ActivityFlags.ClearTop) != 0)) {
				foreach (var above in Activities.SkipWhile (a => a != existing).Skip (1).Reverse ().ToList ())
					above.Finish ();
				if (singleTask) {
					existing.DeliverNewIntent (intent);
					return;
				}
				existing.Finish ();
			}
			var previous = Top;
			previous?.PerformPause ();
			var activity = (Activity) Activator.CreateInstance (intent.ComponentType);
			Activities.Add (activity);
			activity.PerformCreate (intent);
			if (previous != null && !previous.IsDestroyed) {
				previous.PerformStop ();
				if (previous.GetType ().GetCustomAttribute<ActivityAttribute> ()?.NoHistory == true)
					previous.Finish ();
			}
		}

		// Activity.Finish: the activity leaves the stack; the one below it comes back.
		internal static void Finished (Activity activity)
		{
			if (!Activities.Contains (activity))
				return;
			var wasTop = activity == Top;
			if (wasTop)
				activity.PerformPause ();
			Activities.Remove (activity);
			JavaSide.Screen.CloseOwnedBy (activity);
			if (wasTop && Top != null && !RecreateIfTurned (Top))
				Top.PerformRestart ();
			activity.PerformStop ();
			activity.PerformDestroy ();
		}

		// Process.KillProcess: every activity goes, nothing runs any more.
		public static void Kill ()
		{
			foreach (var activity in Activities.AsEnumerable ().Reverse ().ToList ())
				activity.Finish ();
			Killed = true;
		}

		public static void Back () => Top?.OnBackPressed ();

		// The home key: the app goes to the background (its top activity pauses and stops).
		public static void Home ()
		{
			Top?.PerformPause ();
			Top?.PerformStop ();
		}

		// The app's icon tapped again: its top activity comes back.
		public static void Reopen () => Top?.PerformRestart ();

	}
}
