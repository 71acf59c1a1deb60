namespace SpendingTracker.Managers
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Threading.Tasks;
	using Android.Content;
	using AndroidX.Work;
	using Dropbox.Api;
	using Dropbox.Api.Files;
	using SpendingTracker.Utilities;

	/// <summary>
	/// The auto backup worker, scheduled by BackgroundWorkManager when the app goes to the background with changed data:
	/// at the chosen frequency it uploads the database to /Backups/Android/Auto-(device) and keeps the newest
	/// auto_backup_history backups there. A failure leaves auto_backup_fail_warning for the summary screen.
	/// </summary>
	public class BackupService : AndroidX.Work.Worker
	{
		// AutoBackupFragment.Frequency
		const int EveryDay = 0;
		const int EveryWeek = 1;

		public BackupService(Context context, WorkerParameters workerParams) : base(context, workerParams) { }

		public override ListenableWorker.Result DoWork()
		{
			if (!Utils.optionEnabled("auto_backup_pref"))
			{
				return ListenableWorker.Result.InvokeSuccess();
			}
			return backup().Result ? ListenableWorker.Result.InvokeSuccess() : ListenableWorker.Result.InvokeFailure();
		}

		async Task<bool> backup()
		{
			int frequency = (int)Utils.getOptionValueForKey("auto_backup_freq", typeof(int));
			DateTime lastBackup = new DateTime((long)Utils.getOptionValueForKey("last_auto_backup", typeof(long)));
			if ((frequency == EveryDay && lastBackup.Date == DateTime.Today) || (frequency == EveryWeek && (DateTime.Today - lastBackup.Date).TotalDays < 7))
			{
				return true;
			}
			using (DropboxClient client = Utils.getDropboxClient())
			{
				if (client == null)
				{
					Utils.setOptionValueForKey("auto_backup_fail_warning", "missing_token");
					return false;
				}
				try
				{
					byte[] database = File.ReadAllBytes(SpendingTrackerApp.DBPath);
					var space = await client.Users.GetSpaceUsageAsync();
					ulong allocated = space.Allocation.IsIndividual ? space.Allocation.AsIndividual.Value.Allocated : space.Allocation.AsTeam.Value.Allocated;
					if (allocated < space.Used + (ulong)database.Length)
					{
						Utils.setOptionValueForKey("auto_backup_fail_warning", "insufficient_space");
						return false;
					}

					string folder = "/Backups/Android/Auto-" + Utils.getDeviceName();
					string name = string.Format(CultureInfo.InvariantCulture, "{0:dd-MMM-yyyy HH:mm:ss}", DateTime.Now);
					await client.Files.UploadAsync(folder + "/" + name, WriteMode.Overwrite.Instance, false, null, true, null, false, null, new MemoryStream(database));
					Utils.setOptionValueForKey("last_auto_backup", DateTime.Now.Ticks);
					Utils.logDebug("Auto backup: " + name);

					int history = (int)Utils.getOptionValueForKey("auto_backup_history", typeof(int));
					var backups = (await client.Files.ListFolderAsync(folder)).Entries.Where(m => m.IsFile).OrderByDescending(m => m.AsFile.ServerModified);
					foreach (Metadata old in backups.Skip(history))
					{
						Utils.logDebug("Remove auto backup: " + old.Name);
						await client.Files.DeleteV2Async(old.PathDisplay);
					}
					return true;
				}
				catch (AuthException)
				{
					Utils.setOptionValueForKey("auto_backup_fail_warning", "invalid_access_token");
					return false;
				}
				catch (Exception e)
				{
					Utils.logDebug("Auto backup failed: " + e.Message);
					return false;
				}
			}
		}
	}
}
