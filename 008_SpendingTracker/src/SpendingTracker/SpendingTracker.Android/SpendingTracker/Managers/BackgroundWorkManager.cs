/*
 * A singleton that enqueues widget-refresh and backup jobs through AndroidX WorkManager, each as
 * named unique work that replaces any pending request of that name. Before every enqueue,
 * getWorkManager makes sure a DummyWidgetService job is present. That worker has a ten-year
 * initial delay and schedules a new copy of itself if it ever runs.
 */
namespace SpendingTracker.Managers
{
	using System;
	using Android.Content;
	using AndroidX.Work;
	using SpendingTracker.Utilities;
	using SpendingTracker.Widget;

	public class BackgroundWorkManager
	{
		private static readonly BackgroundWorkManager instance = new BackgroundWorkManager();

		private BackgroundWorkManager() { }
		public static BackgroundWorkManager Instance { get { return instance; } }

		private WorkManager getWorkManager(Context context)
		{
			var workManager = WorkManager.GetInstance(context);
			//needed in case there are no widgets and widgetservice never gets called again
			var dummyService = workManager.GetWorkInfosByTag(DummyWidgetService.TAG).Get() as Android.Runtime.JavaList;
			// A count of zero means no work with the dummy tag is known, so a new delayed job is
			// added.
			if (dummyService.Count == 0)
			{
				DummyWidgetService.scheduleDummyWidgetService(context);
			}

			return workManager;
		}

		public void scheduleWidgetService(Context context, int[] appWidgetIds)
		{
			// The widget ids travel to WidgetService as input data under the key "appWidgetIds".
			var appWidgetIdsData = new AndroidX.Work.Data.Builder().PutIntArray("appWidgetIds", appWidgetIds).Build();
			var widgetServiceBuilder = new OneTimeWorkRequest.Builder(typeof(SpendingTracker.Widget.WidgetService)).SetInputData(appWidgetIdsData).AddTag("WidgetWorker");
			var widgetService = widgetServiceBuilder.Build();
			// Replace cancels a still-pending WidgetWorker, so only the latest request and its ids
			// are run.
			getWorkManager(context).EnqueueUniqueWork("WidgetWorker", AndroidX.Work.ExistingWorkPolicy.Replace, widgetService);
		}

		public void scheduleBackupService(Context context)
		{
			var backupServiceBuilder = new OneTimeWorkRequest.Builder(typeof(BackupService)).AddTag("BackupWorker");
			var backupService = backupServiceBuilder.Build();
			getWorkManager(context).EnqueueUniqueWork("BackupWorker", AndroidX.Work.ExistingWorkPolicy.Replace, backupService);
		}
	}

	public class DummyWidgetService : AndroidX.Work.Worker
	{
		public const string TAG = "DummyWidgetWorker";

		public DummyWidgetService(Context context, WorkerParameters workerParams) : base(context, workerParams) { }

		public override ListenableWorker.Result DoWork()
		{
			// Running the worker queues another delayed copy, so the dummy job keeps existing.
			scheduleDummyWidgetService(Android.App.Application.Context);
			return ListenableWorker.Result.InvokeSuccess();
		}

		public static void scheduleDummyWidgetService(Context context)
		{
			var workManager = WorkManager.GetInstance(context);
			// A plain Enqueue, not unique work, so each call adds a separate job with a 3650-day
			// delay.
			workManager.Enqueue(new OneTimeWorkRequest.Builder(typeof(DummyWidgetService)).AddTag(TAG).SetInitialDelay(TimeSpan.FromDays(3650)).Build());
		}
	}
}
