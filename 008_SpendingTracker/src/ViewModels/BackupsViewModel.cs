using System;
using System.IO;
using System.Threading.Tasks;
using Dropbox.Api;
using Dropbox.Api.Files;
using SpendingTracker.Services;
using SpendingTracker.Utilities;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// Dropbox backups and sync maintenance. This part holds what the managers call: creating a backup
    /// and the de-duplication results.
    /// </summary>
    public sealed partial class BackupsViewModel : MyViewModelBase
    {
        INavigationService navService;
        IAlertService alertService;
        IAppService appService;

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
        /// Uploads a copy of the database to /Backups/Android/name. False when Dropbox is not linked or the upload fails.
        /// </summary>
        public async Task<bool> createBackup(string name)
        {
            (bool useDropboxAppKey, string token)? dropboxToken = Utils.getDropboxToken();
            if (dropboxToken == null)
            {
                return false;
            }
            try
            {
                using (DropboxClient client = dropboxToken.Value.useDropboxAppKey
                    ? new DropboxClient(dropboxToken.Value.token, "YOUR_DROPBOX_APP_KEY")
                    : new DropboxClient(dropboxToken.Value.token))
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(SpendingTrackerApp.DBPath)))
                {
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
    }
}
