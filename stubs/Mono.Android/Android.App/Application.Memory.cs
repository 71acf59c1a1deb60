// Part of the stand-in for Android.App.Application: memory trimming (never asked on the Device).
using Android.Content;

namespace Android.App
{
	public partial class Application
	{
		public virtual void OnTrimMemory (TrimMemory level) { }
		public virtual void OnLowMemory () { }
	}
}
