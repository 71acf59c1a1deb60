// Stand-in for AndroidX.Lifecycle.ILifecycleObserver: its methods marked [Lifecycle.Event.OnXxx] are called on the events.
namespace AndroidX.Lifecycle
{
	public partial interface ILifecycleObserver : Android.Runtime.IJavaObject
	{
	}
}
