// Stand-in for AndroidX.Concurrent.Futures.CallbackToFutureAdapter (androidx.concurrent): a future its resolver completes.
using System.Threading.Tasks;

namespace AndroidX.Concurrent.Futures
{
	public sealed partial class CallbackToFutureAdapter : Java.Lang.Object
	{
		public static Google.Common.Util.Concurrent.IListenableFuture GetFuture (IResolver callback)
		{
			var completer = new Completer ();
			callback.AttachCompleter (completer);
			return completer;
		}

		public sealed partial class Completer : Java.Lang.Object, Google.Common.Util.Concurrent.IListenableFuture
		{
			readonly TaskCompletionSource<Java.Lang.Object> done = new TaskCompletionSource<Java.Lang.Object> ();

			public bool Set (Java.Lang.Object value) => done.TrySetResult (value);
			public Java.Lang.Object Get () => done.Task.Result;
		}

		public partial interface IResolver : Android.Runtime.IJavaObject
		{
			Java.Lang.Object AttachCompleter (Completer completer);
		}
	}
}
