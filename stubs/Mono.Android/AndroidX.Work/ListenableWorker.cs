// Stand-in for AndroidX.Work.ListenableWorker (androidx.work).
using Android.Content;

namespace AndroidX.Work
{
	public abstract partial class ListenableWorker : Java.Lang.Object
	{
		protected ListenableWorker (Context appContext, WorkerParameters workerParams)
		{
			ApplicationContext = appContext;
			InputData = workerParams?.InputData ?? new Data ();
		}

		public Context ApplicationContext { get; }
		public Data InputData { get; }

		public abstract Google.Common.Util.Concurrent.IListenableFuture StartWork ();

		public abstract partial class Result : Java.Lang.Object
		{
			public static Result InvokeSuccess () => new Outcome ("success");
			public static Result InvokeFailure () => new Outcome ("failure");
			public static Result InvokeRetry () => new Outcome ("retry");

			sealed class Outcome : Result
			{
				readonly string name;
				public Outcome (string name) => this.name = name;
				public override string ToString () => name;
			}
		}
	}
}
