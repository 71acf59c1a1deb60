// Part of the Android host stand-in: a fragment (framework or support library) as its FragmentStack drives it.
using Android.App;
using Android.Views;

namespace AndroidHost
{
	public interface IHostedFragment
	{
		// Shown in the container: attached and created once, then a fresh view each time.
		void PerformAdd (Activity activity, ViewGroup container);

		// Taken out of the container: paused, stopped, view destroyed; destroy ends the fragment too.
		void PerformRemove (ViewGroup container, bool destroy);
	}
}
