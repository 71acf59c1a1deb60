// Part of the stand-in for Android.Support.V4.App.Fragment: the activity's pause and resume reach its shown fragments.
namespace Android.Support.V4.App
{
	public partial class Fragment
	{
		internal void PerformActivityResume ()
		{
			if (View == null || IsResumed)
				return;
			OnStart ();
			IsResumed = true;
			OnResume ();
		}

		internal void PerformActivityPause ()
		{
			if (!IsResumed)
				return;
			IsResumed = false;
			OnPause ();
			OnStop ();
		}
	}
}
