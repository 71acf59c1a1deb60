// Stand-in for Android.App.Activity (Android host): a screen.
using System;
using Android.Runtime;

namespace Android.App
{
	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public partial class Activity : Android.Views.ContextThemeWrapper
	{
		public Activity ()
		{
		}

		protected Activity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>Runs the action on the UI thread (the main looper): now when already on it, else queued.</summary>
		public void RunOnUiThread (Action action)
		{
			var main = Android.OS.Looper.MainLooper;
			if (main.IsCurrentThread)
				action ();
			else
				main.Enqueue (action);
		}

		public bool IsFinishing { get; private set; }

		public virtual void Finish ()
		{
			IsFinishing = true;
		}
	}
}
