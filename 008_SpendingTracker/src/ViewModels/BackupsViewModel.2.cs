using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dropbox.Api;
using Dropbox.Api.Files;
using GalaSoft.MvvmLight.Command;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.Services;
using SpendingTracker.Utilities;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// The rest of BackupsViewModel: the Backups screen (link state, list, create, restore, delete, unlink), on Dropbox.Api.
    /// </summary>
    public sealed partial class BackupsViewModel
    {
        string accountEmail;

        DropboxClient newClient()
        {
            (bool useDropboxAppKey, string token)? dropboxToken = Utils.getDropboxToken();
            if (dropboxToken == null)
            {
                return null;
            }
            return dropboxToken.Value.useDropboxAppKey
                ? new DropboxClient(dropboxToken.Value.token, "YOUR_DROPBOX_APP_KEY")
                : new DropboxClient(dropboxToken.Value.token);
        }

        public bool isLinked()
        {
            return Utils.getDropboxToken() != null;
        }

        /// <summary>
        /// Reads the link state (and the account); true when linked.
        /// </summary>
        public async Task<bool> initialise()
        {
            bool linked = isLinked();
            if (linked)
            {
                try
                {
                    using (DropboxClient client = newClient())
                    {
                        accountEmail = (await client.Users.GetCurrentAccountAsync()).Email;
                    }
                }
                catch (AuthException)
                {
                    await Utils.removeDropboxToken();
                    linked = false;
                }
                catch (Exception e)
                {
                    Utils.logDebug("Dropbox account: " + e.Message);
                }
            }
            CanLogin = !linked;
            CanCreate = linked;
            ShowBackups = linked;
            return linked;
        }

        public string getAccountEmail()
        {
            return accountEmail;
        }

        public const string BackupsPropertyName = "Backups";
        private List<Metadata> backups = new List<Metadata>();

        public List<Metadata> Backups
        {
            get { return backups; }
            set
            {
                RaisePropertyChanging(BackupsPropertyName);
                backups = value;
                RaisePropertyChanged(BackupsPropertyName);
            }
        }

        bool busy, allAndroid = true, showBackups, canLogin, canCreate, canRestore, canDelete;

        public bool Busy { get { return busy; } set { busy = value; RaisePropertyChanged("Busy"); } }
        public bool AllAndroid { get { return allAndroid; } set { allAndroid = value; RaisePropertyChanged("AllAndroid"); } }
        public bool ShowBackups { get { return showBackups; } set { showBackups = value; RaisePropertyChanged("ShowBackups"); } }
        public bool CanLogin { get { return canLogin; } set { canLogin = value; RaisePropertyChanged("CanLogin"); } }
        public bool CanCreate { get { return canCreate; } set { canCreate = value; RaisePropertyChanged("CanCreate"); } }
        public bool CanRestore { get { return canRestore; } set { canRestore = value; RaisePropertyChanged("CanRestore"); } }
        public bool CanDelete { get { return canDelete; } set { canDelete = value; RaisePropertyChanged("CanDelete"); } }

        public async void refreshBackups()
        {
            Busy = true;
            Backups = await getBackups();
            AllAndroid = Backups.All(b => getSource(b.PathDisplay) == STDatabase.Source.Android);
            Busy = false;
        }

        public static STDatabase.Source getSource(string path)
        {
            string parent = Path.GetDirectoryName(path) ?? string.Empty;
            if (parent.Contains("Android")) return STDatabase.Source.Android;
            if (parent.Contains("Backups")) return STDatabase.Source.Windows;
            return STDatabase.Source.iOS;
        }

        /// <summary>
        /// The backup files of /Backups, /Backups/Android (with the auto-backup folders in them), newest first.
        /// </summary>
        public async Task<List<Metadata>> getBackups()
        {
            var found = new List<Metadata>();
            using (DropboxClient client = newClient())
            {
                if (client == null)
                {
                    return found;
                }
                foreach (string folder in new[] { "/Backups", "/Backups/Android" })
                {
                    try
                    {
                        ListFolderResult result = await client.Files.ListFolderAsync(folder, true);
                        found.AddRange(result.Entries.Where(e => e.IsFile && Path.GetDirectoryName(e.PathDisplay).Replace('\\', '/').StartsWith(folder)));
                    }
                    catch (Exception e)
                    {
                        Utils.logDebug("List " + folder + ": " + e.Message);
                    }
                }
            }
            return found.GroupBy(b => b.PathDisplay).Select(g => g.First()).OrderByDescending(b => b.Name).ToList();
        }

        private RelayCommand createCommand;

        public RelayCommand CreateCommand
        {
            get
            {
                return createCommand ?? (createCommand = new RelayCommand(async () =>
                {
                    Busy = true;
                    bool ok = await createBackup(DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));
                    Busy = false;
                    if (!ok)
                    {
                        alertService.showAsync("The backup could not be created. Please check your internet connection and try again.", AlertType.Error);
                        return;
                    }
                    refreshBackups();
                }));
            }
        }

        private List<Metadata> selectedItems = new List<Metadata>();
        private RelayCommand<IList<object>> selectionCommand;

        public RelayCommand<IList<object>> SelectionCommand
        {
            get
            {
                return selectionCommand ?? (selectionCommand = new RelayCommand<IList<object>>(param =>
                {
                    selectedItems = param.Cast<Metadata>().ToList();
                    CanCreate = selectedItems.Count == 0;
                    CanRestore = selectedItems.Count == 1;
                    CanDelete = selectedItems.Count > 0;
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
                    alertService.showAsync("Restoring this backup will overwrite your existing data.\n\nAre you sure you want to do this?", AlertType.Query, 0, new AlertAction("Cancel", () =>
                    {
                        SelectionCommand.Execute(new List<object>());
                    }), new AlertAction("Restore", async () =>
                    {
                        Metadata backup = selectedItems[0];
                        if (backup.AsFile.Size == 0)
                        {
                            alertService.showAsync("Backup file is empty. It may not have uploaded fully, so you can try opening the app on the device on which the backup was made, wait a minute and try again. If the error persists, please contact support at support@telririx.com.", AlertType.Error);
                            return;
                        }
                        Busy = true;
                        File.Copy(appService.getDBPath(), Path.Combine(Path.GetDirectoryName(appService.getDBPath()), appService.getDBBackupName()), true);
                        TransactionManager.Instance.deleteCachedCarrys();
                        STDatabase.unloadDatabase();
                        bool failed;
                        try
                        {
                            using (DropboxClient client = newClient())
                            using (var response = await client.Files.DownloadAsync(backup.PathDisplay))
                            {
                                File.WriteAllBytes(appService.getDBPath(), await response.GetContentAsByteArrayAsync());
                            }
                            failed = await appService.switchDatabase(getSource(backup.PathDisplay), DateTime.Now);
                        }
                        catch (Exception e)
                        {
                            Utils.logDebug("Restore: " + e.Message);
                            failed = true;
                        }
                        SelectionCommand.Execute(new List<object>());
                        alertService.showAsync(failed ? "Backup cannot not be restored. Please update this app to the latest version and try again. If it still fails, then the Backup may be corrupt." : "Restored successfully!", failed ? AlertType.Error : AlertType.Info);
                        DropboxManager.Instance.removeOwnLogs();
                        Busy = false;
                    }));
                }));
            }
        }

        private RelayCommand deleteCommand;

        public RelayCommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new RelayCommand(() =>
                {
                    alertService.showAsync("You are about to delete this backup permanently. Are you sure you want to do this?", AlertType.Query, 0, new AlertAction("Cancel", () =>
                    {
                        SelectionCommand.Execute(new List<object>());
                    }), new AlertAction("Delete", async () =>
                    {
                        Busy = true;
                        await deleteBackups(selectedItems);
                        refreshBackups();
                        SelectionCommand.Execute(new List<object>());
                        Busy = false;
                    }));
                }));
            }
        }

        public async Task deleteBackups(List<Metadata> backups)
        {
            using (DropboxClient client = newClient())
            {
                foreach (Metadata backup in backups)
                {
                    try
                    {
                        await client.Files.DeleteV2Async(backup.PathDisplay);
                    }
                    catch (Exception)
                    {
                        // ignore errors when deleting, as the old app did
                    }
                }
            }
        }

        private RelayCommand unlinkCommand;

        public RelayCommand UnlinkCommand
        {
            get
            {
                return unlinkCommand ?? (unlinkCommand = new RelayCommand(async () =>
                {
                    await Utils.removeDropboxToken();
                    Utils.setOptionValueForKey("auto_backup_pref", false);
                    accountEmail = null;
                    Backups = new List<Metadata>();
                    CanLogin = true;
                    CanCreate = false;
                    ShowBackups = false;
                }));
            }
        }
    }
}
