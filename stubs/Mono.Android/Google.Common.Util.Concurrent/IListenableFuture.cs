// Stand-in for Google.Common.Util.Concurrent.IListenableFuture (Guava).
namespace Google.Common.Util.Concurrent
{
	public partial interface IListenableFuture : global::Android.Runtime.IJavaObject
	{
		Java.Lang.Object Get ();
	}
}
