using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using com.dropbox.core.android;
using Dropbox.Api;
using Dropbox.Api.Files;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.Utilities;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// Dropbox link, backups and sync maintenance (the Backups, Auto Backup and Sync screens). Backups are database files
    /// under /Backups/Android (older ones under /Backups and the root, auto backups in /Backups/Android/Auto-* folders).
    /// </summary>
    public sealed partial class BackupsViewModel : MyViewModelBase
    {
        INavigationService navService;
        IAlertService alertService;
        IAppService appService;
        DropboxClient dropboxClient;
        Dropbox.Api.Users.FullAccount account;

        public string testLocalUnifyResult;
        public string testDropboxUnifyResult;
        public string deduplicationResult;

        public BackupsViewModel(INavigationService navService, IAlertService alertService, IAppService appService)
        {
            this.navService = navService;
            this.alertService = alertService;
            this.appService = appService;
        }

        /// <summary>
        /// Stores the token of a sign-in that has just finished (read on resume), then opens the stored link.
        /// False when a stored link no longer works.
        /// </summary>
        public async Task<bool> initialise()
        {
            string token = Auth.getOAuth2Token();
            if (token != null)
            {
                Utils.setOptionValueForKey("dropbox_access_token", token);
            }
            bool ok = true;
            dropboxClient = null;
            account = null;
            DropboxClient client = Utils.getDropboxClient();
            if (client != null)
            {
                try
                {
                    account = await client.Users.GetCurrentAccountAsync();
                    dropboxClient = client;
                }
                catch (Exception e)
                {
                    Utils.logDebug("Dropbox link not available: " + e.Message);
                    ok = false;
                }
            }
            CanLogin = !isLinked();
            CanCreate = isLinked();
            ShowBackups = isLinked();
            if (token != null && isLinked())
            {
                Messenger.Default.Send(new DropboxLinkedSignal());
            }
            return ok;
        }

        public bool isLinked()
        {
            return dropboxClient != null;
        }

        public string getAccountEmail()
        {
            return account == null ? "" : account.Email;
        }

        /// <summary>
        /// Uploads a copy of the database to /Backups/Android/name. False when Dropbox is not linked or the upload fails.
        /// </summary>
        public async Task<bool> createBackup(string name)
        {
            try
            {
                using (DropboxClient client = Utils.getDropboxClient())
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(SpendingTrackerApp.DBPath)))
                {
                    if (client == null)
                    {
                        return false;
                    }
                    await client.Files.UploadAsync("/Backups/Android/" + name, WriteMode.Overwrite.Instance, false, null, false, null, false, null, stream);
                }
                return true;
            }
            catch (Exception e)
            {
                Utils.logDebug("Backup failed: " + e.Message);
                return false;
            }
        }

        public async Task refreshBackups()
        {
            if (!isLinked())
            {
                return;
            }
            Busy = true;
            Backups = await getBackups();
            AllAndroid = Backups.All(b => getSource(b.PathDisplay) == STDatabase.Source.Android);
            Busy = false;
        }

        async Task<List<Metadata>> getBackups()
        {
            List<Metadata> backups = new List<Metadata>();
            // Backups (Windows), Backups/Android, and the root (old backups)
            foreach (string path in new string[] { "/Backups", "/Backups/Android", "" })
            {
                IList<Metadata> entries;
                try
                {
                    entries = (await dropboxClient.Files.ListFolderAsync(path)).Entries;
                }
                catch (Exception e)
                {
                    // a folder not made yet holds no backups
                    Utils.logDebug("No backups in " + path + ": " + e.Message);
                    continue;
                }
                foreach (Metadata entry in entries)
                {
                    if (entry.IsFile)
                    {
                        backups.Add(entry);
                    }
                    else if (entry.IsFolder && entry.Name.StartsWith("Auto-"))
                    {
                        try
                        {
                            backups.AddRange((await dropboxClient.Files.ListFolderAsync(entry.PathDisplay)).Entries.Where(f => f.IsFile));
                        }
                        catch (Exception e)
                        {
                            Utils.logDebug("No backups in " + entry.PathDisplay + ": " + e.Message);
                        }
                    }
                }
            }
            return backups.Where(b => b.AsFile.Size > 0).OrderByDescending(b => b.AsFile.ServerModified).ToList();
        }

        public static STDatabase.Source getSource(string path)
        {
            string parent = path.Substring(0, path.LastIndexOf('/') + 1);
            if (parent.Contains("Android")) return STDatabase.Source.Android;
            if (parent.Contains("Backups")) return STDatabase.Source.Windows;
            return STDatabase.Source.iOS;
        }

        #region Commands

        private RelayCommand createCommand;

        public RelayCommand CreateCommand
        {
            get
            {
                return createCommand ?? (createCommand = new RelayCommand(async () =>
                {
                    if (!Utils.hasInternet())
                    {
                        alertService.showAsync("Please check your internet connection. It that seems ok, then please try again a bit later.", AlertType.Error);
                        return;
                    }
                    Busy = true;
                    string timestamp = string.Format(CultureInfo.InvariantCulture, "{0:dd-MMM-yyyy HH:mm:ss}", DateTime.Now);
                    if (!await createBackup(timestamp))
                    {
                        alertService.showAsync("The backup could not be created. Please check your internet connection and try again.", AlertType.Error);
                    }
                    await refreshBackups();
                }));
            }
        }

        private RelayCommand restoreCommand;

        public RelayCommand RestoreCommand
        {
            get
            {
                return restoreCommand ?? (restoreCommand = new RelayCommand(() =>
                {
                    alertService.showAsync("Restoring this backup will overwrite your existing data.\n\nAre you sure you want to do this?", AlertType.Query, 0,
                        new AlertAction("Cancel", () => { SelectionCommand.Execute(new List<object>()); }),
                        new AlertAction("Restore", async () => { await restore(selectedItems[0]); }));
                }));
            }
        }

        async Task restore(Metadata backup)
        {
            Metadata file = null;
            try
            {
                file = await dropboxClient.Files.GetMetadataAsync(backup.PathDisplay);
            }
            catch (Exception e)
            {
                Utils.logDebug("Backup not found: " + e.Message);
            }
            if (file == null || !file.IsFile)
            {
                alertService.showAsync("Backup file cannot be found. Please exit the Backups screen and enter it again to refresh the list. If the error persists, please check your Dropbox account and make sure the file is in the 'Apps\\SpendingTracker\\Backups\\Android' folder.", AlertType.Error);
                return;
            }
            // if file is empty, then show a message
            if (file.AsFile.Size == 0)
            {
                alertService.showAsync("Backup file is empty. It may not have uploaded fully, so you can try opening the app on the device on which the backup was made, wait a minute and try again. If the error persists, please contact support at support@telririx.com.", AlertType.Error);
                return;
            }

            Busy = true;

            // save a copy of the existing database in case the restore fails
            File.Copy(SpendingTrackerApp.DBPath, SpendingTrackerApp.DBBackupPath, true);

            TransactionManager.Instance.deleteCachedCarrys();
            STDatabase.unloadDatabase();

            bool downloadFailed = false;
            try
            {
                using (IDownloadResponse<FileMetadata> response = await dropboxClient.Files.DownloadAsync(file.PathDisplay))
                {
                    File.WriteAllBytes(SpendingTrackerApp.DBPath, await response.GetContentAsByteArrayAsync());
                }
            }
            catch (Exception e)
            {
                // the saved copy comes back
                Utils.logDebug("Backup download failed: " + e.Message);
                File.Copy(SpendingTrackerApp.DBBackupPath, SpendingTrackerApp.DBPath, true);
                downloadFailed = true;
            }

            bool failed = await appService.switchDatabase(getSource(file.PathDisplay), file.AsFile.ServerModified.ToLocalTime()) || downloadFailed;

            SelectionCommand.Execute(new List<object>());

            if (failed)
            {
                alertService.showAsync("Backup cannot not be restored. Please update this app to the latest version and try again. If it still fails, then the Backup may be corrupt.", AlertType.Error);
            }
            else
            {
                alertService.showAsync("Restored successfully!", AlertType.Info);
            }
            await DropboxManager.Instance.removeOwnLogs();
            Busy = false;
        }

        private RelayCommand deleteCommand;

        public RelayCommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new RelayCommand(() =>
                {
                    alertService.showAsync("You are about to delete this backup permanently. Are you sure you want to do this?", AlertType.Query, 0,
                        new AlertAction("Cancel", () => { SelectionCommand.Execute(new List<object>()); }),
                        new AlertAction("Delete", async () =>
                        {
                            Busy = true;
                            foreach (Metadata backup in selectedItems)
                            {
                                try
                                {
                                    await dropboxClient.Files.DeleteV2Async(backup.PathDisplay);
                                }
                                catch (Exception e)
                                {
                                    // ignore any errors when deleting
                                    Utils.logDebug("Delete backup failed: " + e.Message);
                                }
                            }
                            await refreshBackups();
                            SelectionCommand.Execute(new List<object>());
                            Busy = false;
                        }));
                }));
            }
        }

        private RelayCommand unlinkCommand;

        public RelayCommand UnlinkCommand
        {
            get
            {
                return unlinkCommand ?? (unlinkCommand = new RelayCommand(async () =>
                {
                    Busy = true;
                    await DropboxManager.disableCloud(false, true);
                    await Utils.removeDropboxToken();
                    Utils.setOptionValueForKey("auto_backup_pref", false);
                    dropboxClient = null;
                    account = null;
                    Backups = new List<Metadata>();
                    CanLogin = true;
                    CanCreate = false;
                    ShowBackups = false;
                    Busy = false;
                }));
            }
        }

        private RelayCommand<IList<object>> selectionCommand;
        private List<Metadata> selectedItems = new List<Metadata>();

        public RelayCommand<IList<object>> SelectionCommand
        {
            get
            {
                return selectionCommand ?? (selectionCommand = new RelayCommand<IList<object>>(param =>
                {
                    selectedItems = param.Cast<Metadata>().ToList();
                    CanCreate = selectedItems.Count == 0;
                }));
            }
        }

        #endregion

        #region Properties

        void set<T>(ref T field, T value, string propertyName)
        {
            if (Equals(field, value))
            {
                return;
            }
            RaisePropertyChanging(propertyName);
            field = value;
            RaisePropertyChanged(propertyName);
        }

        private List<Metadata> backups = new List<Metadata>();

        public List<Metadata> Backups
        {
            get { return backups; }
            set { set(ref backups, value, "Backups"); }
        }

        private bool busy;

        public bool Busy
        {
            get { return busy; }
            set { set(ref busy, value, "Busy"); }
        }

        private bool allAndroid;

        public bool AllAndroid
        {
            get { return allAndroid; }
            set { set(ref allAndroid, value, "AllAndroid"); }
        }

        private bool showBackups;

        public bool ShowBackups
        {
            get { return showBackups; }
            set { set(ref showBackups, value, "ShowBackups"); }
        }

        private bool canLogin;

        public bool CanLogin
        {
            get { return canLogin; }
            set { set(ref canLogin, value, "CanLogin"); }
        }

        private bool canCreate;

        public bool CanCreate
        {
            get { return canCreate; }
            set { set(ref canCreate, value, "CanCreate"); }
        }

        #endregion
    }
}
