/*
 * Keeps backups of the app's database in Dropbox: it lists existing backups from several folders,
 * uploads the local database file as a new one, restores a chosen one over the local database and
 * deletes selected ones. initialise must run first, because it creates the account manager that
 * the event registration, OnNavigatedTo and getBackups read, and, when an account is linked, opens
 * the file system used by every Dropbox call. The view reports its selection through
 * SelectionCommand, which fills selectedItems and sets the CanCreate, CanRestore and CanDelete
 * flags that gate the other commands. Slow work sets Busy, and refreshBackups reloads Backups
 * after each change.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using DropboxSync;
using DropboxSync.Android;
using SpendingTracker.Managers;
using Android.App;
using Android.Content;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.Database;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Java.IO;
using Newtonsoft.Json;
using System.IO;
using System.Globalization;
using SpendingTracker.ViewModels;
using Xamarin.InAppBilling;

namespace SpendingTracker.ViewModels
{
	public sealed class DropboxSyncBackupsViewModel : MyViewModelBase
    {
		private DBAccountManager accountManager;
		private DBFileSystem fileSystem;
		private INavigationService navService;
		private IAlertService alertService;
		private IAppService appService;

		public DropboxSyncBackupsViewModel(INavigationService navService, IAlertService alertService, IAppService appService)
		{
			this.navService = navService;
			this.alertService = alertService;
			this.appService = appService;
		}

		public void initialise()
		{
			// accountManager is first assigned here, so any member that reads it before initialise
			// runs meets null.
			accountManager = DBAccountManager.GetInstance(SpendingTrackerApp.Instance.ApplicationContext, "YOUR_DROPBOX_APP_KEY", "YOUR_DROPBOX_APP_SECRET");
			// With a linked account the file system is opened and the list loaded at once; without
			// one fileSystem stays null and refreshBackups returns without doing anything.
			if (accountManager.HasLinkedAccount) {
				fileSystem = DBFileSystem.ForAccount(accountManager.LinkedAccount);
				refreshBackups();
			}

			// Exactly one of CanLogin and CanCreate is true, and ShowBackups follows CanCreate;
			// the account-change handler repeats these same three assignments.
			CanLogin = !accountManager.HasLinkedAccount;
			CanCreate = accountManager.HasLinkedAccount;
			ShowBackups = !CanLogin;
		}

		public void registerEventHandlers()
		{
			// Pair each call with unregisterEventHandlers; both need initialise to have set
			// accountManager first.
			accountManager.LinkedAccountChanged += accountManager_LinkedAccountChanged;
		}

		public void unregisterEventHandlers()
		{
			accountManager.LinkedAccountChanged -= accountManager_LinkedAccountChanged;
		}

		private async void accountManager_LinkedAccountChanged(object sender, DBAccountManager.AccountChangedEventArgs e)
		{
			if (e.P1.IsLinked) {
				Busy = true;
				// The short delay comes before the blocking work, so the Busy change can reach the
				// view first.
				await Task.Delay(TimeSpan.FromSeconds(0.05));
				await Task.Run(() => {
					Utils.logDebug(string.Format("LinkedAccountChanged, Now linked to {0}", e.P1 == null ? "null" : (e.P1.AccountInfo == null ? "nobody" : e.P1.AccountInfo.DisplayName)));
					fileSystem = DBFileSystem.ForAccount(e.P1);
					Utils.logDebug(string.Format("Has Synced: {0}", fileSystem.HasSynced));
					try {
						// AwaitFirstSync blocks until the first sync completes, which is why it
						// sits inside Task.Run; a failure is only logged and the handler carries
						// on.
						fileSystem.AwaitFirstSync ();
						Utils.logDebug(string.Format("Has Synced: {0}", fileSystem.HasSynced));
					} catch (Exception ex) {
						Utils.logDebug(string.Format("Error waiting for initial sync: {0}", ex.ToString()));
					}
				});
			} else {
				Utils.logDebug(string.Format("LinkedAccountChanged, Now unlinked from {0}", e.P1 == null ? "null" : (e.P1.AccountInfo == null ? "nobody" : e.P1.AccountInfo.DisplayName)));
				fileSystem = null;
			}
			// Both the linked and the unlinked branch end here; Busy, set in the linked branch, is
			// cleared by refreshBackups, which runs only while the event's account manager reports
			// a linked account.
			accountManager = e.P0;
			if (accountManager.HasLinkedAccount) {
				fileSystem = DBFileSystem.ForAccount(e.P1);
				refreshBackups();
			}

			CanLogin = !accountManager.HasLinkedAccount;
			CanCreate = accountManager.HasLinkedAccount;
			ShowBackups = !CanLogin;
		}

        public override void OnNavigatedTo()
        {
			// Without a link the login control is shown and the browser hidden; refreshBackups
			// below then does nothing when fileSystem is null.
			if (!accountManager.HasLinkedAccount) {
				CanLogin = true;
				ShowBrowser = false;
			}
			refreshBackups();
			GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<NavViewModel>().GoTo(NavViewModel.NavIndex.Backups);
        }

        public const string BackupsPropertyName = "Backups";
		
		private List<DBFileInfo> backups = new List<DBFileInfo>();

		public List<DBFileInfo> Backups
		{
			get
			{
				return backups;
			}

			set
			{
				// Equality is by reference, so each new list from getBackups raises the change
				// notifications even when its contents match the old list.
				if (backups == value)
				{
					return;
				}

				RaisePropertyChanging(BackupsPropertyName);
				backups = value;
				RaisePropertyChanged(BackupsPropertyName);
			}
		}

		public void link() 
		{
			// Starts the Dropbox link flow from the current activity with request code 0; a
			// successful link is picked up through LinkedAccountChanged rather than by this call.
			accountManager.StartLink(SpendingTrackerApp.Instance.CurrentActivity, 0);
		}

		public async Task unlink() 
		{
			// Runs off the UI thread; besides unlinking, it switches the auto_backup_pref option
			// off.
			await Task.Run(() => {
				accountManager.LinkedAccount.Unlink();
				Utils.setOptionValueForKey("auto_backup_pref", false);
			});
		}

		private RelayCommand createCommand;

		public RelayCommand CreateCommand
		{
			get
			{
				return createCommand ?? (createCommand = new RelayCommand(
					async () => 
					{
						// The connection check comes before Busy is set, so this early return
						// leaves no busy state behind.
						if (!Utils.hasInternet()) {
							alertService.showAsync("Please check your internet connection. It that seems ok, then please try again a bit later.", AlertType.Error);
							return;
						}

						Busy = true;

						// The file name is the local time in the invariant culture: two-digit day,
						// three-letter English month, four-digit year, then 24-hour time to the
						// second.
						string timestamp = string.Format(CultureInfo.InvariantCulture, "{0:dd-MMM-yyyy HH:mm:ss}", DateTime.Now);
						await Task.Run(() => {
							var path = new DBPath("/Backups/Android/"+timestamp);
							var file = fileSystem.Create(path);
							// Copies the local database file from appService.getDBPath() into the
							// new Dropbox file; refreshBackups afterwards reloads the list and
							// clears Busy.
							file.WriteFromExistingFile(new Java.IO.File(appService.getDBPath()), false);
							file.Close();
						});

						refreshBackups();
					})
				);
			}
		}

		/// <summary>
		/// Drains the file's read stream in 4096-byte chunks into memory; a read of 0 ends the
		/// loop, so an empty file yields an empty array, and both streams are disposed on the way
		/// out.
		/// </summary>
		public static byte[] ReadAllBytes(DBFile file)
		{
			using (Stream fileStream = file.ReadStream) {
				byte[] buffer = new byte[4096];
				using (MemoryStream ms = new MemoryStream()) {

					int read = 0;
					do {
						read = fileStream.Read(buffer, 0, 4096);
						if (read > 0) {
							ms.Write(buffer, 0, read);
						}
					} while (read > 0);

					return ms.ToArray();
				}
			}
		}

		private RelayCommand restoreCommand;

		public RelayCommand RestoreCommand
		{
			get
			{
				return restoreCommand ?? (restoreCommand = new RelayCommand(
					() => 
					{
						alertService.showAsync("Restoring this backup will overwrite your existing data.\n\nAre you sure you want to do this?", AlertType.Query, 0, new AlertAction("Cancel", () => {
							// Cancel sends an empty list to SelectionCommand, which clears
							// selectedItems and resets the Can flags.
							SelectionCommand.Execute(new List<object>());
						}), new AlertAction("Restore", async () => {
							// Only the first selected item is restored; CanRestore is true just
							// when exactly one item is selected.
							DBFileInfo fileInfo = selectedItems[0];
							DBPath path = fileInfo.Path;

							if (!fileSystem.Exists(path)) {
								alertService.showAsync("Backup file cannot be found. Please exit the Backups screen and enter it again to refresh the list. If the error persists, please check your Dropbox account and make sure the file is in the 'Apps\\SpendingTracker\\Backups\\Android' folder.", AlertType.Error);
								return;
							}

							// if file is empty, then show a message
							if (fileInfo.Size == 0) {
								alertService.showAsync("Backup file is empty. It may not have uploaded fully, so you can try opening the app on the device on which the backup was made, wait a minute and try again. If the error persists, please contact support at support@telririx.com.", AlertType.Error);
								return;
							}

							Busy = true;

							// save a copy of the existing database in case the restore fails
							byte[] bytes = System.IO.File.ReadAllBytes(appService.getDBPath());
							// The current database is copied into the Personal folder under
							// getDBBackupName before anything is unloaded or overwritten.
							var file = new FileOutputStream(new Java.IO.File(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), appService.getDBBackupName())));
							file.Write(bytes);

							// Cached data is dropped and the database unloaded before its file is
							// overwritten below.
							TransactionManager.Instance.deleteCachedCarrys();
							Database.STDatabase.unloadDatabase();

							await Task.Run(() => {
								var ringFile = fileSystem.Open(path);
								bytes = ReadAllBytes(ringFile);
								ringFile.Close();
							});
							
							// The downloaded bytes replace the local database file at the same
							// path the create command uploads from.
							file = new FileOutputStream(new Java.IO.File(appService.getDBPath()));
							file.Write(bytes);

							// switchDatabase receives the backup's source, derived by getSource
							// from its folder, plus its converted modified time; a true result
							// means the switch failed.
							bool failed = await appService.switchDatabase(getSource(path), Utils.convertDate(fileInfo.ModifiedTime));
							
							SelectionCommand.Execute (new List<object>());
							
							if (failed) {
								alertService.showAsync ("Backup cannot not be restored. Please update this app to the latest version and try again. If it still fails, then the Backup may be corrupt.", AlertType.Error);
							} else {
								alertService.showAsync ("Restored successfully!", AlertType.Info);
							}
							DropboxManager.Instance.removeOwnLogs ();
							Busy = false;
						})
						);
					})
				);
			}
		}

		private RelayCommand deleteCommand;
		
		public RelayCommand DeleteCommand
		{
			get
			{
				return deleteCommand ?? (deleteCommand = new RelayCommand(
					() => 
					{
						alertService.showAsync("You are about to delete this backup permanently. Are you sure you want to do this?", AlertType.Query, 0, new AlertAction("Cancel", () => {
							SelectionCommand.Execute(new List<object>());
						}), new AlertAction("Delete", async () => {
							Busy = true;
							// Items are deleted one after another off the UI thread; any exception
							// is swallowed, so a failed delete still leads to the refresh and
							// cleared selection below.
							foreach (var fileInfo in selectedItems) {
								await Task.Run(() => {
									try {
										// ignore any errors when deleting, checking if the path exists etc doesn't seem to work
										fileSystem.Delete(fileInfo.Path);
									} catch (Exception) {
									}
								});
							}
							refreshBackups();
							SelectionCommand.Execute(new List<object>());
							Busy = false;
						})
						);
					})
				);
			}
		}

		private RelayCommand<IList<object>> selectionCommand;
		private List<DBFileInfo> selectedItems = new List<DBFileInfo>();

		public RelayCommand<IList<object>> SelectionCommand
		{
			get
			{
				return selectionCommand ?? (selectionCommand = new RelayCommand<IList<object>>(
					param => {
						// Each incoming item is cast to DBFileInfo, so any other type throws
						// InvalidCastException. For 0 items CanCreate is true and the other two
						// false; for 1 item CanRestore and CanDelete are true; for 3 items only
						// CanDelete is true.
						selectedItems.Clear();
						foreach (object place in param) {
							selectedItems.Add((DBFileInfo)place);
						}
						CanCreate = selectedItems.Count == 0;
						CanRestore = selectedItems.Count == 1;
						CanDelete = selectedItems.Count > 0;
					})
				);
			}
		}

		public const string BusyPropertyName = "Busy";

		private bool busy = false;

		public bool Busy
		{
			get
			{
				return busy;
			}
			
			set
			{
				if (busy == value)
				{
					return;
				}
				
				RaisePropertyChanging(BusyPropertyName);
				busy = value;
				RaisePropertyChanged(BusyPropertyName);
			}
		}

		public const string AllAndroidPropertyName = "AllAndroid";
		
		private bool allAndroid = false;
		
		public bool AllAndroid
		{
			get
			{
				return allAndroid;
			}
			
			set
			{
				if (allAndroid == value)
				{
					return;
				}
				
				RaisePropertyChanging(AllAndroidPropertyName);
				allAndroid = value;
				RaisePropertyChanged(AllAndroidPropertyName);
			}
		}

		public const string ShowBrowserPropertyName = "ShowBrowser";
		
		private bool showBrowser = false;
		
		public bool ShowBrowser
		{
			get
			{
				return showBrowser;
			}
			
			set
			{
				if (showBrowser == value)
				{
					return;
				}
				
				RaisePropertyChanging(ShowBrowserPropertyName);
				showBrowser = value;
				RaisePropertyChanged(ShowBrowserPropertyName);
			}
		}

		public const string ShowBackupsPropertyName = "ShowBackups";
		
		private bool showBackups = false;
		
		public bool ShowBackups
		{
			get
			{
				return showBackups;
			}
			
			set
			{
				if (showBackups == value)
				{
					return;
				}
				
				RaisePropertyChanging(ShowBackupsPropertyName);
				showBackups = value;
				RaisePropertyChanged(ShowBackupsPropertyName);
			}
		}

		public const string CanLoginPropertyName = "CanLogin";
		
		private bool canLogin = false;
		
		public bool CanLogin
		{
			get
			{
				return canLogin;
			}
			
			set
			{
				if (canLogin == value)
				{
					return;
				}
				
				RaisePropertyChanging(CanLoginPropertyName);
				canLogin = value;
				RaisePropertyChanged(CanLoginPropertyName);
			}
		}

		public const string CanCreatePropertyName = "CanCreate";
		
		private bool canCreate = false;
		
		public bool CanCreate
		{
			get
			{
				return canCreate;
			}
			
			set
			{
				if (canCreate == value)
				{
					return;
				}
				
				RaisePropertyChanging(CanCreatePropertyName);
				canCreate = value;
				RaisePropertyChanged(CanCreatePropertyName);
			}
		}

		public const string CanRestorePropertyName = "CanRestore";
		
		private bool canRestore = false;
		
		public bool CanRestore
		{
			get
			{
				return canRestore;
			}
			
			set
			{
				if (canRestore == value)
				{
					return;
				}
				
				RaisePropertyChanging(CanRestorePropertyName);
				canRestore = value;
				RaisePropertyChanged(CanRestorePropertyName);
			}
		}

		private bool canDelete = false;
		
		public bool CanDelete
		{
			get
			{
				return canDelete;
			}
			
			set
			{
				if (canDelete == value)
				{
					return;
				}
				
				RaisePropertyChanging("CanDelete");
				canDelete = value;
				RaisePropertyChanged("CanDelete");
			}
		}

		/// <summary>
		/// Returns before touching Busy when fileSystem is null; otherwise Busy stays set until the
		/// new list and AllAndroid are in place.
		/// </summary>
		public async void refreshBackups() 
		{   
			if (fileSystem == null) {
				return;
			}
			Busy = true;
			Backups = await getBackups();
			AllAndroid = allBackupsAreAndroid();
			Busy = false;
		}

		/// <summary>
		/// Returns true for an empty list, since no item can fail the check.
		/// </summary>
		public bool allBackupsAreAndroid()
		{
			foreach (DBFileInfo fileInfo in Backups) {
				if (getSource(fileInfo.Path) != STDatabase.Source.Android) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Matches text in the parent path, checking Android first: /Backups/Android/x gives
		/// Android, /Backups/x or /Backups/Auto-a/x gives Windows, and /x or /Auto-a/x gives iOS.
		/// </summary>
		public static STDatabase.Source getSource(DBPath path)
		{
			if (path.Parent.ToString().Contains("Android")) return STDatabase.Source.Android;
			if (path.Parent.ToString().Contains("Backups")) return STDatabase.Source.Windows;
			return STDatabase.Source.iOS;
		}

		/// <summary>
		/// Returns an empty list when no account is linked or fileSystem is null. If a listing
		/// throws, the error is reported and the items gathered so far come back unfiltered and
		/// unsorted.
		/// </summary>
		public async Task<List<DBFileInfo>> getBackups()
		{
			List<DBFileInfo> backups = new List<DBFileInfo>();
            
            if (!accountManager.HasLinkedAccount) {
                return backups;
            }

			DBPath path = new DBPath("");

			await Task.Run (() => {
				if (fileSystem == null) {
					return;	
				}
				try {
					// add files from Backups root
					path = new DBPath("/Backups");
					// Creating the folder when it is missing means the listing that follows never
					// targets an absent path.
					createBackupFolder(path);
					IList<DBFileInfo> root = fileSystem.ListFolder(path);
					Utils.logDebug(string.Format("Path {0}", path.ToString()));
					
					// add files from Backups/Android
					path = new DBPath("/Backups/Android");
					createBackupFolder(path);
					IList<DBFileInfo> all = fileSystem.ListFolder(path);
					
					// add files from dropbox root (old)
					path = new DBPath("/");
					// The root listing also contains the Backups folder itself;
					// checkForAutoBackups skips it because its name lacks the Auto- prefix.
					IList<DBFileInfo> rootOld = fileSystem.ListFolder(path);
					
					foreach (DBFileInfo fileInfo in root) {
						if (!fileInfo.IsFolder) backups.Add(fileInfo);
						else checkForAutoBackups(fileInfo, backups);
					}
					foreach (DBFileInfo fileInfo in all) {
						if (!fileInfo.IsFolder) backups.Add(fileInfo);
						else checkForAutoBackups(fileInfo, backups);
					}
					foreach (DBFileInfo fileInfo in rootOld) {
						if (!fileInfo.IsFolder) backups.Add(fileInfo);
						else checkForAutoBackups(fileInfo, backups);
					}
					
					// Entries of size 0 are dropped, which also drops folders picked up inside
					// Auto- folders, and the rest are ordered newest first by converted modified
					// time.
					backups = backups.Where (f => f.Size > 0).OrderByDescending (f => Utils.convertDate(f.ModifiedTime)).ToList ();
				} catch (Exception ex) {
					Xamarin.Insights.Report(ex); 
				}
			});
			return backups;
		}

		/// <summary>
		/// Expands only folders whose name starts with Auto-, one level deep, adding every entry
		/// inside without filtering; getBackups filters afterwards.
		/// </summary>
		private void checkForAutoBackups(DBFileInfo fileInfo, List<DBFileInfo> backups)
		{
			if (!fileInfo.IsFolder) {
				return;
			}

			if (fileInfo.Path.Name.StartsWith ("Auto-")) {
				IList<DBFileInfo> backupFiles = fileSystem.ListFolder (fileInfo.Path);
				foreach (DBFileInfo file in backupFiles) {
					backups.Add (file);
				}
			}
		}

		private void createBackupFolder(DBPath path)
		{
			if (!fileSystem.Exists(path)) {
				fileSystem.CreateFolder(path);
			}
		}
    }
}
