using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using AndroidX.Work;
using GalaSoft.MvvmLight.Ioc;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Managers
{
	// The automatic backup: uploads the database to /Backups/Android/<date> and keeps the newest "auto_backup_history" ones.
	public class BackupService : Worker
	{
		public BackupService(Context context, WorkerParameters workerParams) : base(context, workerParams)
		{
		}

		public override Result DoWork()
		{
			return Task.Run(runBackup).Result ? Result.InvokeSuccess() : Result.InvokeRetry();
		}

		async Task<bool> runBackup()
		{
			var viewModel = SimpleIoc.Default.GetInstance<BackupsViewModel>();
			if (!viewModel.isLinked())
			{
				return true;
			}
			if (!await viewModel.createBackup(DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss")))
			{
				return false;
			}
			Utils.setOptionValueForKey("last_auto_backup", DateTime.Now.Ticks);

			int history = (int)Utils.getOptionValueForKey("auto_backup_history", typeof(int));
			var android = (await viewModel.getBackups()).Where(b => BackupsViewModel.getSource(b.PathDisplay) == Database.STDatabase.Source.Android).ToList();
			if (history > 0 && android.Count > history)
			{
				await viewModel.deleteBackups(android.Skip(history).ToList());
			}
			return true;
		}
	}
}
