// Stand-in for AndroidX.Work.Worker (androidx.work): synchronous work.
using Android.Content;

namespace AndroidX.Work
{
	public abstract partial class Worker : ListenableWorker
	{
		protected Worker (Context context, WorkerParameters workerParams) : base (context, workerParams)
		{
		}

		public abstract Result DoWork ();

		public override Google.Common.Util.Concurrent.IListenableFuture StartWork ()
		{
			DoWork ();
			return null;
		}
	}
}
