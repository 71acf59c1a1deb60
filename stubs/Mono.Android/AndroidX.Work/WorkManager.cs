// Stand-in for AndroidX.Work.WorkManager (androidx.work): work without a delay runs at once on a pool thread (its
// worker created as WorkManager does); delayed work is only recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;

namespace AndroidX.Work
{
	public partial class WorkManager : Java.Lang.Object
	{
		static readonly WorkManager instance = new WorkManager ();
		readonly List<WorkRequest> pending = new List<WorkRequest> ();

		public static WorkManager GetInstance (Context context) => instance;

		public IOperation Enqueue (WorkRequest request) => Run (request);

		public IOperation EnqueueUniqueWork (string uniqueWorkName, ExistingWorkPolicy policy, OneTimeWorkRequest request) => Run (request);

		public Google.Common.Util.Concurrent.IListenableFuture GetWorkInfosByTag (string tag)
		{
			var list = new Android.Runtime.JavaList ();
			lock (pending)
				foreach (var r in pending.Where (r => r.Tags.Contains (tag)))
					list.Add (r);
			return new Done (list);
		}

		IOperation Run (WorkRequest request)
		{
			if (request.InitialDelay > TimeSpan.Zero) {
				lock (pending)
					pending.Add (request);
				return null;
			}
			var context = Android.App.Application.Context;
			Task.Run (() => {
				try {
					var worker = (ListenableWorker) Activator.CreateInstance (request.WorkerType, context, new WorkerParameters (request.InputData));
					if (worker is Worker plain)
						plain.DoWork ();
					else
						worker.StartWork ();
				} catch (Exception e) {
					Console.Error.WriteLine ("Worker " + request.WorkerType.Name + ": " + e);
				}
			});
			return null;
		}

		sealed class Done : Java.Lang.Object, Google.Common.Util.Concurrent.IListenableFuture
		{
			readonly Java.Lang.Object value;
			public Done (Java.Lang.Object value) => this.value = value;
			public Java.Lang.Object Get () => value;
		}
	}
}
