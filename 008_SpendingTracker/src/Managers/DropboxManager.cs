/*
 * Keeps the app's records in step across devices through a shared Dropbox folder: local changes
 * handed to the log methods are written as JSON logs, and logs written by other devices are
 * replayed into the local database. Each device appends gzip-compressed, numbered log files under
 * its own folder beneath a local Sync directory, and a background upload loop mirrors that folder
 * to /Sync/<device id> on Dropbox. A background delta loop long-polls Dropbox, downloads other
 * devices' changed files into matching local folders, and applies every log past the position
 * stored per device as a file:index:name key. Enabling sync links the client, creates the folders
 * and the info file, optionally logs all existing records, and then starts both loops. Stop and
 * disable set shared flags under a static lock that the loops poll, and an upload semaphore
 * serialises appending logs, clearing the device folder and uploading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using AndroidHUD;
using SpendingTracker.Database;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

using Dropbox.Api.Files;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalaSoft.MvvmLight.Ioc;
using Dropbox.Api;
using Android.App;
using Microsoft.AppCenter.Crashes;
using Nito.AsyncEx;

namespace SpendingTracker.Managers
{
    /// <summary>
    /// Singleton reached through Instance. The static logTransaction, logCategory, enableCloud,
    /// disableCloud and initialiseCloud entry points all forward to it, so the client, the flags
    /// and the cancellation sources are shared by every caller in the process.
    /// </summary>
    public sealed class DropboxManager : Java.Lang.Object
	{
		/// <summary>
		/// Created by initialiseDropboxClient and cleared by resetClient. Every remote call in this
		/// class goes through it, so those calls rely on clientInitialised having been set first.
		/// </summary>
		private DropboxClient dropboxClient;
        /// <summary>
        /// Fetched while linking. It stays null when the account lookup fails with anything other
        /// than an authorisation error, and the client is still marked initialised in that case.
        /// </summary>
        private Dropbox.Api.Users.FullAccount account;
        /// <summary>
        /// Number of incoming logs applied in each recursion of applyLogsOnMainQueue. It is also
        /// the count at which applyLogsNow shows a progress HUD instead of a toast.
        /// </summary>
        private const int BATCH_SIZE = 10;

        /// <summary>
        /// Phases of syncExistingOnMainQueue. They run in the order non-transaction records, then
        /// plain transactions, then recurring transactions, each phase calling the next when it
        /// finishes.
        /// </summary>
        public enum InitialSyncType
        {
            kSyncExistingTransaction,
            kSyncExistingNonTransaction,
            kSyncExistingRecurringTransaction
        };

        /// <summary>
        /// Maximum number of name/payload pairs in one numbered sync file. When the index reaches
        /// 100, the next log goes to index 1 of the next file number.
        /// </summary>
        private const int LOGS_PER_FILE = 100;
        /// <summary>
        /// Separates entries inside a decompressed sync file. The entries alternate log name and
        /// JSON payload, so the log at 1-based index k has its name at entry 2k-2 and its payload
        /// at entry 2k-1.
        /// </summary>
        private const string DELIMITER = "*~*";

        /// <summary>
        /// Cached by the SyncPath getter on first use.
        /// </summary>
        private string syncPath;

        /// <summary>
        /// Written into each log through JsonConvert, which stores enums as their integer value by
        /// default, and read back with an int cast. Reordering the members would change how logs
        /// that already exist are read.
        /// </summary>
        public enum LogType
        {
            kLogInsert,
            kLogUpdate,
            kLogDelete,
            kLogDeleteAll,
            kLogInsertUpdate
        };

        /// <summary>
        /// Set only by initialiseDropboxClient after a client was built. Cleared by resetClient, or
        /// directly by _disableCloud when the account was unlinked.
        /// </summary>
        private bool clientInitialised;
        /// <summary>
        /// While true, writeLog appends synchronously through addLog instead of queueing a
        /// background task, because syncExisting already holds the upload semaphore for the whole
        /// initial sync.
        /// </summary>
        private bool syncingExisting;
        /// <summary>
        /// Set as soon as startUpload is entered, even when it returns at once because upload is
        /// stopped. start and _initialiseCloud check it so that they do not launch a second upload
        /// loop.
        /// </summary>
        private bool uploadInitialised;
        /// <summary>
        /// Token source for the delta loop's error delay and back-off delay. A new one is created
        /// on each startDelta, and it is nulled when the loop ends.
        /// </summary>
        private CancellationTokenSource deltaCancellation;
        /// <summary>
        /// Exists only around the long-poll wait in startDelta. stop cancels it so that the wait
        /// ends before the poll returns.
        /// </summary>
        private CancellationTokenSource deltaTaskCancellation;
        /// <summary>
        /// Token source for the upload loop's short waits and its error delay. It is created per
        /// startUpload and nulled by handleUploadCancellation.
        /// </summary>
        private CancellationTokenSource uploadCancellation;
        /// <summary>
        /// Set when syncExisting begins and nulled when the initial sync finishes, fails or is
        /// cancelled.
        /// </summary>
        private CancellationTokenSource syncExistingCancellation;

        private readonly AsyncLock upload_lock = new AsyncLock();
        private readonly AsyncLock delta_lock = new AsyncLock();

        /// <summary>
        /// Stop requests for the two loops. start and stop write them under locker, and the loops
        /// read them under the same lock at the top of each pass.
        /// </summary>
        private bool stopDelta;
        private bool stopUpload;
        /// <summary>
        /// Set by the loops once they have seen a stop request, or directly by stop when cloud sync
        /// is already off. _disableCloud polls these, and hasStopped reports whether both are set.
        /// </summary>
        private bool deltaCancelled;
        private bool uploadCancelled;
        /// <summary>
        /// True for the length of an upload pass. If the pass throws, the finally block still sees
        /// it set and restores upload_cache, so the next pass uploads again.
        /// </summary>
        private bool uploadingCache;

        /// <summary>
        /// Both are SemaphoreSlim(1,1), so each one admits a single holder and cannot be re-entered
        /// by the task that already holds it.
        /// </summary>
        private SemaphoreSlim syncingSemaphore;
        private SemaphoreSlim uploadSemaphore;

        /// <summary>
        /// Non-null only between startBatchAddLogs and endBatchAddLogs. Each entry is a two-item
        /// list holding the JSON payload first and the log name second.
        /// </summary>
        private List<List<string>> batchAddlogs;

        /// <summary>
        /// Created eagerly by the static initialiser, so Instance always returns the same object.
        /// </summary>
        private static readonly DropboxManager instance = new DropboxManager();

        /// <summary>
        /// One incoming log read from another device's files. It carries the key that applyLog
        /// stores as that device's last applied position.
        /// </summary>
        private class NewLog
        {
            public string LogName { get; set; }
            public byte[] Data { get; set; }
            public string DeviceId { get; set; }
            /// <summary>
            /// Has the form fileName:indexName:logName, for example "4:17:" followed by the log
            /// name, which is the format getNewLogs parses back.
            /// </summary>
            public string LastLogKey { get; set; }
        }

        /// <summary>
        /// Creates both semaphores with one free slot each before anything can use them.
        /// </summary>
        private DropboxManager()
        {
            syncingSemaphore = this.createSyncingSemaphore();
            uploadSemaphore = this.createUploadSemaphore();
        }

        public static DropboxManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Static lock that guards stopDelta and stopUpload, and the first reads of them inside the
        /// loops.
        /// </summary>
        static object locker = new object();

        private void _syncLogs()
        {

            if (!this.cloudEnabled())
            {

                return;
            }
        }

        private static void syncLogs()
        {
            DropboxManager.Instance._syncLogs();
        }

        /// <summary>
        /// Sync counts as on only when the icloud_sync_pref option is set and a client has been
        /// initialised. Every log method and removeOwnLogs returns early otherwise.
        /// </summary>
        private bool cloudEnabled()
        {

            return Utils.optionEnabled("icloud_sync_pref") && this.isClientInitialised();
        }

        /// <summary>
        /// Moves to the next file number only when the last index was the 100th slot. For example,
        /// ("3","100") gives "4", while ("3","7") stays "3"; inputs that are not numeric make
        /// Convert.ToInt32 throw.
        /// </summary>
        private string getNextFileName(string lastFileName, string lastIndexName)
        {

            return string.Format("{0}", Convert.ToInt32(lastIndexName) == LOGS_PER_FILE ? Convert.ToInt32(lastFileName) + 1 : Convert.ToInt32(lastFileName));
        }

        /// <summary>
        /// Wraps from 100 back to 1 and otherwise adds one. For example, "100" gives "1", "7" gives
        /// "8", and the starting value "0" gives "1".
        /// </summary>
        private string getNextIndexName(string lastIndexName)
        {

            return string.Format("{0}", Convert.ToInt32(lastIndexName) == LOGS_PER_FILE ? 1 : Convert.ToInt32(lastIndexName) + 1);
        }

        /// <summary>
        /// Returns false only when the last applied log is still found at its recorded slot of the
        /// recorded file. Otherwise it drops the stored position and returns true, so getNewLogs
        /// restarts that device from file 1, index 1.
        /// </summary>
        private bool logsWereRecreatedForDevice(string deviceFolder, string lastFileName, string lastIndexName, string lastLogName)
        {
            // With no stored name, or with the recorded file gone, the device's logs are treated
            // as recreated.
            if (lastLogName != null && this.fileExists(this.getSyncFilePath(deviceFolder, lastFileName)))
            {
                byte[] bytes = this.readBytes(this.getSyncFilePath(deviceFolder, lastFileName));
                Byte[] decompressed = DropboxManager.Decompress(bytes);
                String log = System.Text.Encoding.UTF8.GetString(decompressed, 0, decompressed.Length);
                IList<string> logs = log.Split(new string[] { DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                this.cancelDelta();
                // Converts the 1-based index to the position of its name entry. For example, index
                // "3" gives 4, so entries 4 and 5 hold that log's name and payload.
                int logIndex = Convert.ToInt32(lastIndexName) * 2 - 2;
                // Both the name and the payload must be present, so at least logIndex + 2 entries
                // are needed.
                if (logs.Count >= (logIndex + 2))
                {

                    string log_name = logs[logIndex];
                    if (log_name == lastLogName)
                    {

                        return false;
                    }
                }
            }
            // Forgets the position, so the next read of this device starts again from its first
            // log.
            Utils.removeOptionValueForKey(deviceFolder + "_last_log_applied");

            return true;
        }

        /// <summary>
        /// Collects, in order, every log of one device after its last applied position into
        /// newLogs, keyed by log name. A later log with the same name from any device replaces an
        /// earlier one.
        /// </summary>
        private void getNewLogs(Dictionary<string, NewLog> newLogs, string deviceFolder, string deviceName)
        {
            string lastLogApplied = (string)Utils.getOptionValueForKey(deviceFolder + "_last_log_applied", typeof(string));
            Utils.logDebug("Last log applied for " + deviceFolder + ": " + lastLogApplied);
            // A stored key has the form file:index:name. With no key, reading starts at file "1"
            // with index "0", which advances to the first slot, 1:1.
            IList<string> logs = lastLogApplied == null ? null : lastLogApplied.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            string lastFileName = logs == null ? "1" : logs[0];
            string lastIndexName = logs == null ? "0" : logs[1];
            // Takes everything after the second colon, counting the lengths of the first two
            // parts, so a colon inside the log name is kept.
            string lastLogName = logs == null ? null : lastLogApplied.Substring(lastFileName.Length + lastIndexName.Length + 2);
            string fileName = this.getNextFileName(lastFileName, lastIndexName);
            string indexName = this.getNextIndexName(lastIndexName);
            // Position of the next log's name entry within its file; for example, index 1 gives 0.
            int index = Convert.ToInt32(indexName) * 2 - 2;
            string path = this.getSyncFilePath(deviceFolder, fileName);
            string lastPath = this.getSyncFilePath(deviceFolder, lastFileName);
            // An empty last file means that file is present but holds no readable logs, so nothing
            // is collected for this device on this pass.
            if (this.fileExists(lastPath) && this.getFileSize(lastPath) == 0)
            {

                return;
            }
            // If the recorded log is no longer at its slot, the device's files were rewritten, and
            // reading starts over from file 1, slot 1.
            if (this.logsWereRecreatedForDevice(deviceFolder, lastFileName, lastIndexName, lastLogName))
            {

                fileName = "1";
                indexName = "1";
                path = this.getSyncFilePath(deviceFolder, fileName);
                index = Convert.ToInt32(indexName) * 2 - 2;
            }
            String log;
            // No file at the next position means the device has written nothing new.
            if (!this.fileExists(path))
            {

                return;
            }
            byte[] bytes = this.readBytes(path);
            this.cancelDelta();
            Byte[] decompressed = DropboxManager.Decompress(bytes);
            log = System.Text.Encoding.UTF8.GetString(decompressed, 0, decompressed.Length);
            logs = log.Split(new string[] { DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
            // The file exists but does not reach the next slot yet, so there is nothing new.
            if (logs.Count < (index + 2))
            {

                return;
            }
            string log_name = logs[index];
            byte[] log_data = System.Text.Encoding.UTF8.GetBytes(logs[index + 1]);
            // Walks forward slot by slot, recording each log, until the next file is missing or
            // the current file has no entry at the next slot.
            while (true)
            {

                // The key records this log's own position, so applying it moves the stored
                // position exactly past it.
                lastLogApplied = string.Format("{0}:{1}:{2}", fileName, indexName, log_name);
                newLogs[log_name] = new NewLog() { LogName = log_name, Data = log_data, DeviceId = deviceFolder, LastLogKey = lastLogApplied };
                // Advances the position the same way addLog does when it writes, so reading
                // follows the writer's numbering.
                fileName = this.getNextFileName(fileName, indexName);
                indexName = this.getNextIndexName(indexName);
                path = this.getSyncFilePath(deviceFolder, fileName);
                index = Convert.ToInt32(indexName) * 2 - 2;
                // After slot 100 the index wraps to 1, and the following file number has to be
                // loaded before reading on.
                if (Convert.ToInt32(indexName) == 1)
                {
                    if (!this.fileExists(path))
                    {

                        break;
                    }
                    bytes = this.readBytes(path);
                    this.cancelDelta();
                    decompressed = DropboxManager.Decompress(bytes);
                    log = System.Text.Encoding.UTF8.GetString(decompressed, 0, decompressed.Length);
                    logs = log.Split(new string[] { DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                    this.cancelDelta();
                }
                // The following slot is not written yet, so this device is done.
                if (logs.Count < (index + 2))
                {

                    break;
                }
                log_name = logs[index];
                log_data = System.Text.Encoding.UTF8.GetBytes(logs[index + 1]);
                this.cancelDelta();
            }
        }

        /// <summary>
        /// Gathers new logs from every changed device folder except this device's own. Folders
        /// without an info.txt are skipped.
        /// </summary>
        private Dictionary<string, NewLog> getNewLogs(List<string> changedDeviceFolders)
        {

            var newLogs = new Dictionary<string, NewLog>();
            foreach (string changedDeviceFolder in changedDeviceFolders)
            {

                // Compares with this device's UUID, so its own uploaded logs are never replayed
                // here.
                if (changedDeviceFolder != Utils.getUUID().ToString() && this.fileExists(this.getSyncInfoPath(changedDeviceFolder)))
                {

                    string info = this.readText(this.getSyncInfoPath(changedDeviceFolder));
                    // The info file has the form file:index[:device name]; the third part is
                    // optional.
                    IList<string> components = info.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                    string deviceName = components.Count > 2 ? components[2] : null;
                    this.getNewLogs(newLogs, changedDeviceFolder, deviceName);
                }
            }
            return newLogs;
        }

        /// <summary>
        /// Runs the initial full sync when icloud_sync_existing is set and clears that flag only
        /// after it succeeds. Otherwise it just removes the HUD that enableCloud may have shown.
        /// </summary>
        private async Task loadDocuments()
        {

            if (Utils.optionEnabled("icloud_sync_existing"))
            {

                await this.syncExisting();
                // Not reached if syncExisting throws, so a failed or cancelled initial sync stays
                // pending for the next start.
                Utils.setOptionValueForKey("icloud_sync_existing", false);
            }
            else
            {

                DropboxManager.dismissHUD();
            }
        }

        /// <summary>
        /// Errors from the HUD library are ignored, so callers can dismiss whether or not a HUD is
        /// showing.
        /// </summary>
        static void dismissHUD()
        {

            try
            {
                AndHUD.Shared.Dismiss();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Progress -1 asks for an indeterminate HUD.
        /// </summary>
        static async Task showHUD(String status)
        {

            await DropboxManager.showHUD(status, -1);
        }

        /// <summary>
        /// Does nothing when there is no current activity. Progress 0 first dismisses any HUD so
        /// that a fresh progress HUD starts, and "Syncing..." with no progress is shown as a toast
        /// rather than a HUD.
        /// </summary>
        static async Task showHUD(String status, int progress)
        {

            if (DropboxManager.Instance.CurrentActivity != null)
            {
                if (progress == 0)
                {
                    DropboxManager.dismissHUD();
                }
                if (status == "Syncing..." && progress < 0)
                {

                    AndHUD.Shared.ShowToast(DropboxManager.Instance.CurrentActivity, status, AndroidHUD.MaskType.Clear, null, true);
                }
                else
                {

                    AndHUD.Shared.Show(DropboxManager.Instance.CurrentActivity, status, progress, AndroidHUD.MaskType.Clear, null, null, true);
                }
                //wait for HUD to show
                await Task.Delay(TimeSpan.FromSeconds(0.05));
            }
        }

        /// <summary>
        /// Runs the whole start-up on the thread pool. When sync is off it may still start upload
        /// alone; when sync is on it links, prepares the local folders, runs any pending initial
        /// sync and starts both loops. A link that fails turns all Dropbox features off.
        /// </summary>
        private async Task _initialiseCloud()
        {

            await Task.Run(async () =>
            {
                // With sync off, only uploading, for example of backups, may be wanted, and it is
                // started once if upload_enabled is set.
                if (!Utils.optionEnabled("icloud_sync_pref"))
                {

                    if (Utils.optionEnabled("upload_enabled") && !this.uploadInitialised)
                    {

                        bool success = await this.initialiseDropboxClient();
                        if (success)
                        {

                            this.startUpload();
                        }
                        else
                        {

                            // A client that cannot be built means the stored token is unusable.
                            await this.handleCorruptLink();
                        }
                    }
                    DropboxManager.dismissHUD();

                    return;
                }
                bool linked = await this.initialiseDropboxClient();
                if (linked)
                {

                    // The local mirror needs Sync/<UUID> to exist before info.txt or any log file
                    // can be written.
                    this.createFolder(this.SyncPath);
                    this.createFolder(this.DevicePath);
                    // A fresh info file "1:0:<device name>" makes the first addLog write slot 1 of
                    // file 1.
                    if (!this.fileExists(this.getOwnInfoPath()))
                    {

                        using (var fileStream = this.createFile(this.getOwnInfoPath()))
                        {

                            byte[] data = Encoding.UTF8.GetBytes("1:0:" + Utils.getDeviceName());
                            fileStream.Write(data, 0, data.Length);
                        }
                    }
                    bool cancelled = false;
                    try
                    {

                        // Order matters. The initial sync must log existing records before the
                        // loops start, and the free-space check runs only after a successful
                        // start.
                        await this.loadDocuments();
                        this.start(true);
                        this.checkFreeSpace();
                    }
                    catch (OperationCanceledException ex)
                    {

                        Utils.logDebug(ex.Message);
                        cancelled = true;
                    }
                    catch (Exception ex)
                    {

                        Utils.logDebug(ex.Message);
                        this.start(true);
                    }
                    // After a cancellation the loops are not started, and the initial sync state
                    // is cleared.
                    if (cancelled)
                    {

                        this.syncingExisting = false;
                        this.syncExistingCancellation = null;

                        DropboxManager.dismissHUD();
                    }
                }
                else
                {
                    // The link is gone, so the token, the own logs and the options are removed
                    // before the user is told.
                    await this.handleCorruptLink();
                    DropboxManager.dismissHUD();

                    if (this.CurrentActivity != null)
                    {
                        this.CurrentActivity.RunOnUiThread(() =>
                        {

                            string message = "Your Dropbox Account has been unlinked. 'Dropbox Sync' has been disabled in the Settings.";

                            ViewModelLocator.AlertService.showAsync(message, AlertType.Warning);
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Removes the stored token and this device's local logs, then turns off sync, upload and
        /// auto backup, so that nothing keeps using the dead link.
        /// </summary>
        private async Task handleCorruptLink()
        {

            Utils.logDebug("Dropbox Link is no longer valid");

            await Utils.removeDropboxToken();
            // removeOwnLogs acts only while cloudEnabled holds. Its effect therefore depends on
            // whether sync was on and a client had been built.
            await this.removeOwnLogs();

            Utils.setOptionValueForKey("icloud_sync_pref", false);
            Utils.setOptionValueForKey("upload_enabled", false);
            Utils.setOptionValueForKey("auto_backup_pref", false);
        }

        public static async Task initialiseCloud()
        {

            await DropboxManager.Instance._initialiseCloud();
        }

        public bool isClientInitialised()
        {

            return this.clientInitialised;
        }

        private void resetClient()
        {

            SpendingTracker.Utilities.Utils.logDebug("Reset Dropbox Client");

            this.dropboxClient = null;
            this.account = null;
            this.clientInitialised = false;
        }

        /// <summary>
        /// Returns true at once if a client already exists. Otherwise it builds one from the stored
        /// token and returns true whenever building it succeeds, even if the account lookup fails
        /// for reasons other than authorisation.
        /// </summary>
        private async Task<bool> initialiseDropboxClient()
        {

            if (this.isClientInitialised())
            {

                return true;
            }
            (bool useDropboxAppKey, string token)? dropboxToken = Utils.getDropboxToken();
            if (dropboxToken != null)
            {
                try
                {
                    // The stored tuple decides whether the client is built with the app key as a
                    // second argument or from the token alone.
                    if (dropboxToken.Value.useDropboxAppKey)
                    {

                        this.dropboxClient = new DropboxClient(dropboxToken.Value.token, "YOUR_DROPBOX_APP_KEY");
                    }
                    else
                    {

                        this.dropboxClient = new DropboxClient(dropboxToken.Value.token);
                    }
                    try
                    {

                        this.account = await this.dropboxClient.Users.GetCurrentAccountAsync();
                    }
                    catch (AuthException)
                    {

                        // Rethrown so that the outer catch treats an authorisation failure as not
                        // linked.
                        throw;
                    }
                    catch (Exception ex)
                    {

                        Utils.logDebug("Dropbox Account not available: " + ex.GetType().Name);
                    }
                    if (this.account != null)
                    {

                        Utils.logDebug("Dropbox Link confirmed");
                    }
                    // Reached even when the account lookup failed with a non-authorisation error,
                    // so clientInitialised means a client object exists, not that the account was
                    // confirmed.
                    this.clientInitialised = true;

                    return true;
                }
                catch (AuthException)
                {

                    Utils.logDebug("Dropbox Authorisation Exception");
                }
            }
            return this.clientInitialised;
        }

        /// <summary>
        /// Warns the user when the Dropbox account has less than 10 MB left. It checks at most once
        /// every 28 days after a warning, and the async void method swallows every error.
        /// </summary>
        private async void checkFreeSpace()
        {

            // The option holds DateTime ticks. For example, a value from 10 days ago gives
            // daysSince 10, and the method returns; a stored value of 0 never skips the check.
            long lastChecked = (long)Utils.getOptionValueForKey("last_free_space_check", typeof(long));
            DateTime checkedDate = new DateTime(lastChecked);
            int daysSince = (DateTime.Today - checkedDate).Days;
            if (lastChecked > 0 && daysSince < 28)
            {
                return;
            }
            try
            {

                var space = await this.dropboxClient.Users.GetSpaceUsageAsync();
                ulong used = space.Used;
                ulong allocated = 0;
                // Only individual or team allocations are counted. Any other allocation leaves
                // allocated at 0, and nothing is shown.
                if (space.Allocation.IsIndividual)
                {
                    allocated += space.Allocation.AsIndividual.Value.Allocated;
                }
                else if (space.Allocation.IsTeam)
                {
                    allocated += space.Allocation.AsTeam.Value.Allocated;
                }
                if (allocated > 0)
                {
                    // Integer division to whole megabytes. For example, 2,147,483,648 bytes gives
                    // 2048 MB.
                    ulong usedMB = used / 1024 / 1024;
                    ulong allocatedMB = allocated / 1024 / 1024;
                    ulong remainingMB = allocatedMB - usedMB;
                    if (remainingMB < 10)
                    {

                        var activity = this.CurrentActivity;
                        if (activity != null)
                        {
                            activity.RunOnUiThread(() =>
                            {

                                string message = "Your Dropbox Account is running very low on space. You may want to free up some space to ensure that syncing and backups continue to work.";
                                ViewModelLocator.AlertService.showAsync(message, AlertType.Warning);
                            });
                        }

                        // The date is stored only after a warning, which pauses later checks for
                        // 28 days.
                        Utils.setOptionValueForKey("last_free_space_check", DateTime.Today.Ticks);
                    }
                    else
                    {
                        // When space is fine the date is removed, so the next call queries Dropbox
                        // again.
                        Utils.removeOptionValueForKey("last_free_space_check");
                    }
                }
            }
            catch
            {
            }
        }


        public static async Task enableCloud(bool syncExisting)
        {

            await DropboxManager.enableCloud(syncExisting, true);
        }

        /// <summary>
        /// Records the choice to sync existing data and turns on upload. If auto backup was off, it
        /// is turned on with frequency 0 and the data marked changed. Then the shared start-up path
        /// runs.
        /// </summary>
        public static async Task enableCloud(bool syncExisting, bool userInitiated)
        {

            if (userInitiated)
            {

                await DropboxManager.showHUD("Initialising...");
            }
            // Read later by loadDocuments and start, which run syncExisting only when this is
            // true.
            Utils.setOptionValueForKey("icloud_sync_existing", syncExisting);
            Utils.setOptionValueForKey("upload_enabled", true);
            if (!Utils.optionEnabled("auto_backup_pref"))
            {

                Utils.setOptionValueForKey("auto_backup_pref", true);
                Utils.setOptionValueForKey("data_has_changed", true);
                Utils.setOptionValueForKey("auto_backup_freq", 0);
            }
            await DropboxManager.Instance._initialiseCloud();
        }

        /// <summary>
        /// Rebuilds this device's sync state from scratch. It first makes a backup and gives up if
        /// that fails, then clears its own logs, disables sync without the user flow, drops the
        /// change cursor and enables sync again.
        /// </summary>
        public async void reset(SpendingTracker.ViewModels.BackupsViewModel viewModel)
        {

            SpendingTracker.Utilities.Utils.logDebug("Reset Sync");

            AndHUD.Shared.ShowToast(this.CurrentActivity, "Creating backup", AndroidHUD.MaskType.Clear, null, true);

            string backupName = "Reset Sync " + String.Format(CultureInfo.InvariantCulture, "{0:dd-MMM-yyyy HH:mm:ss}", DateTime.Now);

            // Without a backup nothing is reset, so local data stays recoverable.
            bool createBackup = await viewModel.createBackup(backupName);
            if (!createBackup)
            {
                try
                {
                    AndHUD.Shared.Dismiss();
                }
                catch
                {
                }

                return;
            }
            AndHUD.Shared.ShowToast(SpendingTracker.SpendingTrackerApp.Instance.CurrentActivity, "Re-setting sync", AndroidHUD.MaskType.Clear, null, true);
            //wait for HUD to show
            await Task.Delay(TimeSpan.FromSeconds(0.05));

            DateTime startPoint = DateTime.Now;

            SpendingTracker.Utilities.Utils.logDebug("Start reset sync");

            // Runs while sync is still enabled, because removeOwnLogs returns early once
            // cloudEnabled is false.
            await this.removeOwnLogs();

            // Not user-initiated and not unlinked, so only the delta loop is asked to stop and the
            // client is kept.
            await this._disableCloud(false, false, false);
            //wait for delta and upload cancellation tasks to finish properly
            await Task.Delay(TimeSpan.FromSeconds(0.35));
            //remove delta, which will get reset in enableCloud
            Utils.removeOptionValueForKey("dropbox_delta");

            // _disableCloud cleared this option, and _initialiseCloud needs it set to take the
            // linked path.
            Utils.setOptionValueForKey("icloud_sync_pref", true);

            // syncExisting is false here, so no initial sync is run after the reset.
            await DropboxManager.enableCloud(false, false);

            try
            {
                AndHUD.Shared.Dismiss();
            }
            catch
            {
            }

            ViewModelLocator.AlertService.showAsync("Sync has been reset.\n\nA backup was created before resetting, so if you need to restore you can do so from the 'Settings -> Backups' screen.", AlertType.Info);
        }

        public async Task removeOwnLogs()
        {

            await this.removeOwnLogs(true);
        }

        /// <summary>
        /// Deletes every local log file of this device except info.txt, then rewrites info.txt to
        /// "1:0:&lt;device name&gt;" or, when resetInfo is false, deletes it. It then flags an
        /// upload so the remote folder is trimmed to match.
        /// </summary>
        public async Task removeOwnLogs(bool resetInfo)
        {

            if (!this.cloudEnabled())
            {

                return;
            }
            // Held for the whole clean-up, so no addLog or upload pass can touch the device folder
            // at the same time.
            await getUploadSemaphore();

            lock (locker)
            {

                // Clears any upload stop request, so the upload loop resumes after the clean-up.
                this.stopUpload = false;
                this.uploadCancelled = false;
            }
            try
            {

                foreach (string fileName in Directory.EnumerateFiles(this.DevicePath))
                {

                    // Strips the folder path and its separator to get the bare file name.
                    String name = fileName.Substring(this.DevicePath.Length + 1);
                    if (name == "info.txt")
                    {

                        continue;
                    }
                    File.Delete(fileName);
                }
                // A missing info.txt is not recreated here, even when resetInfo is true.
                if (this.fileExists(this.getOwnInfoPath()))
                {
                    if (resetInfo)
                    {

                        using (var fileStream = this.createFile(this.getOwnInfoPath()))
                        {

                            byte[] data = Encoding.UTF8.GetBytes("1:0:" + Utils.getDeviceName());
                            fileStream.Write(data, 0, data.Length);
                        }
                    }
                    else
                    {

                        File.Delete(this.getOwnInfoPath());
                    }
                }
                // The next upload pass finds the remote log files missing locally and deletes them
                // as surplus.
                Utils.setOptionValueForKey("upload_cache", true);
                Utils.setOptionValueForKey("download_own_logs", false);
            }
            finally
            {

                this.releaseUploadSemaphore();
            }
        }

        private async Task _disableCloud()
        {

            await this._disableCloud(true, false);
        }

        private async Task _disableCloud(bool userInitiated, bool removeLogs)
        {

            await this._disableCloud(userInitiated, removeLogs, false);
        }

        /// <summary>
        /// Turns off sync and waits until the delta loop, and also the upload loop when unlinked,
        /// confirm they have stopped. Only an unlinked disable tears down the client.
        /// </summary>
        private async Task _disableCloud(bool userInitiated, bool removeLogs, bool unlinked)
        {

            if (!this.cloudEnabled())
            {

                return;
            }
            if (userInitiated)
            {

                await DropboxManager.showHUD("Disabling...");
            }
            await Task.Run(async () =>
            {
                if (removeLogs)
                {

                    await this.removeOwnLogs();
                }
                // From here on cloudEnabled is false, which is what lets the delta loop exit
                // instead of idling.
                Utils.setOptionValueForKey("icloud_sync_pref", false);
                // Clearing the client flag first makes the upload loop exit, because its exit test
                // is isClientInitialised.
                if (unlinked)
                {

                    this.clientInitialised = false;
                }
                // disable is true, so upload is stopped only when unlinked, and uploads can
                // continue after a normal disable.
                this.stop(true, unlinked);
                // Polls every 100 ms until the loops have set their cancelled flags.
                while (!this.deltaCancelled || (unlinked && !this.uploadCancelled))
                {

                    await Task.Delay(TimeSpan.FromSeconds(0.1));
                }
                if (unlinked)
                {

                    this.uploadInitialised = false;
                    this.resetClient();
                }
                if (userInitiated)
                {

                    DropboxManager.dismissHUD();
                }
            });
        }

        /// <summary>
        /// Whatever activity the app last recorded as current; it may be null when none is showing.
        /// </summary>
        private Activity CurrentActivity
        {

            get { return SpendingTrackerApp.Instance.CurrentActivity; }
        }

        /// <summary>
        /// Computed once as &lt;user profile folder&gt;/Sync and then cached in syncPath.
        /// </summary>
        private string SyncPath
        {
            get
            {
                return this.syncPath ?? (this.syncPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "Sync"));
            }
        }

        private string devicePath;

        /// <summary>
        /// This device's own folder, Sync/&lt;UUID&gt;, cached after first use.
        /// </summary>
        private string DevicePath
        {
            get
            {
                return this.devicePath ?? (this.devicePath = Path.Combine(this.SyncPath, Utils.getUUID().ToString()));
            }
        }

        private bool fileExists(string path)
        {

            return File.Exists(path);
        }

        private bool folderExists(string path)
        {

            return Directory.Exists(path);
        }

        private long getFileSize(string path)
        {

            return new FileInfo(path).Length;
        }

        /// <summary>
        /// FileMode.Open throws if the file does not exist.
        /// </summary>
        private FileStream openFile(string path)
        {

            return File.Open(path, FileMode.Open);
        }

        /// <summary>
        /// File.Create truncates an existing file, so each write below replaces the whole file.
        /// </summary>
        private FileStream createFile(string path)
        {

            return File.Create(path);
        }

        private void createFolder(string path)
        {
            if (!this.folderExists(path))
            {

                Directory.CreateDirectory(path);
            }
        }

        private byte[] readBytes(string path)
        {

            return File.ReadAllBytes(path);
        }

        private void writeBytes(string path, byte[] bytes)
        {
            using (var fileStream = this.createFile(path))
            {

                fileStream.Write(bytes, 0, bytes.Length);
            }
        }

        private void writeText(string path, string text)
        {
            using (var fileStream = this.createFile(path))
            {

                byte[] data = Encoding.UTF8.GetBytes(text);
                fileStream.Write(data, 0, data.Length);
            }
        }

        private string readText(string path)
        {

            return File.ReadAllText(path);
        }

        private string getOwnInfoPath()
        {

            return Path.Combine(this.DevicePath, "info.txt");
        }

        private string getOwnSyncFilePath(string fileName)
        {

            return Path.Combine(this.DevicePath, fileName);
        }

        /// <summary>
        /// Path of another device's info.txt inside the local mirror.
        /// </summary>
        private string getSyncInfoPath(string deviceFolder)
        {

            return Path.Combine(Path.Combine(this.SyncPath, deviceFolder), "info.txt");
        }

        /// <summary>
        /// Path.Combine discards the first part when the second is rooted, so passing DevicePath,
        /// as downloadOwnLogs does, yields a path inside DevicePath.
        /// </summary>
        private string getSyncFilePath(string deviceFolder, string fileName)
        {

            return Path.Combine(Path.Combine(this.SyncPath, deviceFolder), fileName);
        }

        /// <summary>
        /// User-initiated disable that shows the HUD and keeps the link.
        /// </summary>
        public static async Task disableCloud(bool removeLogs)
        {

            await DropboxManager.Instance._disableCloud(true, removeLogs);
        }

        public static async Task disableCloud(bool removeLogs, bool unlinked)
        {

            await DropboxManager.Instance._disableCloud(true, removeLogs, unlinked);
        }

        /// <summary>
        /// Writes logs for all existing records so that other devices can rebuild them. It clears
        /// this device's logs first and then holds the upload semaphore for the whole run, so no
        /// upload sees a half-written set.
        /// </summary>
        private async Task syncExisting()
        {

            this.syncingExisting = true;
            this.syncExistingCancellation = new CancellationTokenSource();
            Utils.logDebug("Sync existing...");
            await DropboxManager.showHUD("Sync existing...", 0);
            // cancelSyncExisting is called between steps throughout the initial sync.
            this.cancelSyncExisting();
            // Called before the semaphore is taken, because removeOwnLogs acquires the same
            // non-reentrant semaphore itself.
            await this.removeOwnLogs();
            this.cancelSyncExisting();
            // Non-recurring transactions in date order; recurring ones are handled through their
            // templates in the last phase.
            var query = STDatabase.TableWhere<SpendingTracker.Models.Transaction>(t => t.Recurring == false);
            query = query.OrderBy(t => t.Date);
            var transactions = query.ToList<SpendingTracker.Models.Transaction>();
            var recurringTransactions = STDatabase.GetItems<RecurringTransaction>().OrderBy(r => r.Date).ToList();
            await this.getUploadSemaphore();
            try
            {

                // Restores this device's remote log files locally first, when that option was set.
                if (Utils.optionEnabled("download_own_logs"))
                {

                    await this.downloadOwnLogs();
                }
                // Starts with profiles, strategies and categories, so that receivers can resolve
                // them before transaction logs that refer to them.
                await this.syncExistingOnMainQueue(InitialSyncType.kSyncExistingNonTransaction, transactions, recurringTransactions, 0, 0);
            }
            catch (Exception ex)
            {

                // Clears the initial sync state and rethrows, so the caller leaves
                // icloud_sync_existing set.
                Utils.logDebug("Sync existing failed: " + ex.Message);

                this.syncingExisting = false;
                this.syncExistingCancellation = null;

                DropboxManager.dismissHUD();
                throw;
            }
            finally
            {

                this.releaseUploadSemaphore();
            }
        }

        /// <summary>
        /// Runs one phase, or one batch of 50 records, then awaits itself for the next, updating
        /// the HUD percentage between batches. total is the grand record count fixed by the first
        /// phase.
        /// </summary>
        private async Task syncExistingOnMainQueue(InitialSyncType type, IList<SpendingTracker.Models.Transaction> transactions, IList<SpendingTracker.Models.RecurringTransaction> recurringTransactions, int from, int total)
        {

            if (type == InitialSyncType.kSyncExistingNonTransaction)
            {
                // total counts every record to be logged: transactions, recurring templates,
                // profiles, strategies and categories.
                int count = transactions.Count + recurringTransactions.Count;
                var profiles = STDatabase.GetItems<Profile>().ToList();
                count += profiles.Count;
                foreach (var profile in profiles)
                {
                    this._logProfile(profile, null, LogType.kLogInsertUpdate);

                    this.cancelSyncExisting();
                }
                var strategies = STDatabase.GetItems<Strategy>().ToList();
                count += strategies.Count;
                foreach (var strategy in strategies)
                {
                    this._logStrategy(strategy, null, LogType.kLogInsertUpdate);

                    this.cancelSyncExisting();
                }
                var categories = STDatabase.GetItems<Category>().ToList();
                count += categories.Count;
                foreach (var category in categories)
                {
                    this._logCategory(category, null, LogType.kLogInsertUpdate);

                    this.cancelSyncExisting();
                }
                // Shows everything except the plain transactions as done. For example, 2 profiles,
                // 2 strategies, 6 categories, 80 transactions and 10 templates give count 100 and
                // (100-80)/100*100 = 20%.
                var _total = (float)(count - transactions.Count) / (float)count * 100;
                Utils.logDebug(String.Format("Next batch: {0}, remaining records: {1}", _total, transactions.Count));
                await DropboxManager.showHUD("Sync existing...", (int)_total);
                this.cancelSyncExisting();
                // from starts at 0, and count becomes the total used by the later phases.
                await this.syncExistingOnMainQueue(InitialSyncType.kSyncExistingTransaction, transactions, recurringTransactions, 0, count);
            }
            else if (type == InitialSyncType.kSyncExistingTransaction)
            {

                bool done = false;
                // Logs up to 50 transactions per call, and done is set once the list is exhausted.
                for (int i = from; i < (from + 50); i++)
                {

                    if (i >= transactions.Count)
                    {

                        done = true;
                        break;
                    }
                    var transaction = transactions[i];
                    // The category is attached because _logTransaction skips a transaction without
                    // one.
                    transaction.Category = CategoryManager.Instance.getCategory(transaction.CategoryId);
                    this._logTransaction(transaction, null, LogType.kLogInsertUpdate);

                    this.cancelSyncExisting();
                }
                if (done)
                {

                    await this.syncExistingOnMainQueue(InitialSyncType.kSyncExistingRecurringTransaction, transactions, recurringTransactions, 0, total);
                }
                else
                {

                    // Records done so far. With total 100, 10 templates, 80 transactions and from
                    // 0, this gives 100-10-80+0+50 = 60, so the HUD shows 60%.
                    int count = total - recurringTransactions.Count - transactions.Count + from + 50;
                    float _total = (float)(count) / total * 100;
                    Utils.logDebug(String.Format("Next batch: {0}, remaining records: {1}", _total, (recurringTransactions.Count + transactions.Count - (from + 50))));
                    await DropboxManager.showHUD("Sync existing...", (int)_total);
                    this.cancelSyncExisting();
                    // Awaited recursion, so batches run strictly one after another.
                    await this.syncExistingOnMainQueue(InitialSyncType.kSyncExistingTransaction, transactions, recurringTransactions, from + 50, total);
                }
            }
            else if (type == InitialSyncType.kSyncExistingRecurringTransaction)
            {

                int count = total;
                bool done = false;
                for (int i = from; i < (from + 50); i++)
                {

                    if (i >= recurringTransactions.Count)
                    {

                        done = true;
                        break;
                    }
                    var recurringTransaction = recurringTransactions[i];
                    // The earliest transaction generated from this template stands in for the
                    // whole series.
                    var transaction = STDatabase.TableWhere<SpendingTracker.Models.Transaction>(t => t.RecurringTransactionId == recurringTransaction.Id).OrderBy(t => t.Date).FirstOrDefault();
                    if (transaction != null)
                    {

                        // Series the manager cannot treat as fixed are skipped entirely.
                        var fixed_ = TransactionManager.Instance.fixCorruptRecurringTransaction(transaction, recurringTransaction, true);
                        if (fixed_)
                        {

                            transaction.Category = CategoryManager.Instance.getCategory(transaction.CategoryId);
                            // Logged as insert/update, so _logTransaction writes the template's
                            // values rather than this occurrence's.
                            this._logTransaction(transaction, null, LogType.kLogInsertUpdate);

                            this.cancelSyncExisting();
                            var maxOccurrence = recurringTransaction.MaxOccurrence;
                            var period = recurringTransaction.RecurringPeriod;
                            var del_set = new List<int>();

                            // Expected occurrence numbers. For example, maxOccurrence 10 with
                            // period 3 gives {1, 4, 7, 10}.
                            for (int j = 1; j <= maxOccurrence; j += period)
                            {

                                del_set.Add(j);
                            }
                            var occurrenceTransactions = STDatabase.TableWhere<SpendingTracker.Models.Transaction>(t => t.RecurringTransactionId == recurringTransaction.Id).OrderBy(t => t.Date).ToList();
                            foreach (var transaction_ in occurrenceTransactions)
                            {

                                // Removes the occurrences that exist locally. Continuing the
                                // example, with 1 and 7 present the deletes are logged for 4 and
                                // 10.
                                del_set.Remove(transaction_.OccurrenceNumber);
                            }
                            foreach (var occurrence in del_set)
                            {

                                // The same in-memory transaction is reused for every delete log,
                                // with its Date and OccurrenceNumber overwritten each time.
                                var date = this.getOccurrenceDate(occurrence, recurringTransaction);
                                transaction.Date = date;
                                transaction.OccurrenceNumber = occurrence;
                                this._logTransaction(transaction, null, LogType.kLogDelete);

                                this.cancelSyncExisting();
                            }
                            // Occurrences that differ from the template are logged as updates, so
                            // receivers can change the copies they generate.
                            foreach (var transaction_ in occurrenceTransactions)
                            {

                                var date = this.getOccurrenceDate(transaction_.OccurrenceNumber, recurringTransaction);
                                var sameDate = transaction_.Date == date;
                                var sameProfile = transaction_.ProfileId == recurringTransaction.ProfileId;
                                var sameCategory = transaction_.CategoryId == recurringTransaction.CategoryId;
                                // Amounts within 0.001 count as equal, to absorb floating-point
                                // noise.
                                var sameAmount = transaction_.Amount >= recurringTransaction.Amount - 0.001 && transaction_.Amount <= recurringTransaction.Amount + 0.001;
                                var sameNote = transaction_.Note == recurringTransaction.Note;
                                if (!(sameDate && sameProfile && sameCategory && sameAmount && sameNote))
                                {

                                    // The original keys describe the occurrence as the template
                                    // would generate it, with the expected date, so a receiver can
                                    // find its own generated copy.
                                    var originalKeys = TransactionManager.Instance.getOriginalKeys(transaction_, recurringTransaction);
                                    originalKeys["date"] = date;
                                    transaction_.Category = CategoryManager.Instance.getCategory(transaction_.CategoryId);
                                    this._logTransaction(transaction_, originalKeys, LogType.kLogUpdate);

                                    this.cancelSyncExisting();
                                }
                            }
                        }
                    }
                }
                // All templates are handled, which ends the initial sync and releases writeLog
                // back to queued mode.
                if (done)
                {

                    Utils.logDebug(String.Format("{0} initial logs created", total));
                    this.syncingExisting = false;
                    this.syncExistingCancellation = null;
                    DropboxManager.dismissHUD();
                }
                else
                {

                    // Everything except the templates not yet handled counts as done; for example,
                    // total 100, 10 templates and from 0 give 100-10+0+50 = 140.
                    count = (total - recurringTransactions.Count + from + 50);
                    float _total = (float)(count) / total * 100;
                    Utils.logDebug(String.Format("Next batch: {0}, remaining records: {1}", _total, (recurringTransactions.Count - (from + 50))));
                    await DropboxManager.showHUD("Sync existing...", (int)_total);
                    this.cancelSyncExisting();
                    await this.syncExistingOnMainQueue(InitialSyncType.kSyncExistingRecurringTransaction, transactions, recurringTransactions, from + 50, total);
                }
            }
        }

        /// <summary>
        /// Daily adds n-1 days, Weekly adds 7*(n-1) days, and any other type adds n-1 months. For
        /// example, weekly occurrence 3 falls 14 days after the template date.
        /// </summary>
        private DateTime getOccurrenceDate(int occurrenceNumber, RecurringTransaction recurringTransaction)
        {

            if (recurringTransaction.RecurringType == "Daily")
            {

                return recurringTransaction.Date.AddDays(occurrenceNumber - 1);
            }
            else if (recurringTransaction.RecurringType == "Weekly")
            {

                return recurringTransaction.Date.AddDays((occurrenceNumber - 1) * 7);
            }

            return recurringTransaction.Date.AddMonths(occurrenceNumber - 1);
        }


        /// <summary>
        /// Accepts JSON booleans or integers, where any non-zero integer is true, and returns the
        /// default when the key is absent.
        /// </summary>
        private bool getLogBool(JObject log, string name, bool defaultValue = false)
        {

            if (log.TryGetValue(name, out JToken token))
            {

                JValue val = (JValue)token;
                if (val.Type == JTokenType.Boolean)
                {

                    return (Boolean)val;
                }

                return Convert.ToBoolean((int)val);
            }
            return defaultValue;
        }

        /// <summary>
        /// Replays one transaction log. It resolves or creates the category and profile, finds the
        /// matching local transaction from the logged fields, and then inserts, updates, deletes or
        /// rewrites a carry entry. Any step that cannot resolve its inputs returns without
        /// applying.
        /// </summary>
        private void applyTransactionLog(JObject log)
        {
            if (log == null)
            {
                if (Utils.crashReportingEnabled())
                {
                    Crashes.TrackError(new Exception(), new Dictionary<string, string> { { "applyTransactionLog", "log is null" } });
                }

                return;
            }
            // The action arrives as the enum's integer value.
            var action = (LogType)(int)log["action"];
            string type = null, source = null;
            Category category = null;
            Profile profile = null;
            DateTime date = DateTime.MinValue;
            DateTime? endDate = null;
            double? amount = null;
            string note = null;
            bool reconciled = false, recurring = false;
            string recurringType = null;
            int recurringPeriod = 0, occurrence = 0;
            // Every field read is in one try, so a missing or malformed value reports to crash
            // tracking and skips the log.
            try
            {

                type = (string)log["type"];
                source = (string)log["source"];
                // A date that cannot be read comes back as MinValue, and such a log is ignored.
                date = (DateTime)DateUtils.getDateForJSON((string)log["date"]);
                if (date == DateTime.MinValue)
                {

                    return;
                }
                string categoryName = (string)log["categoryName"];
                string categoryType = (string)log["categoryType"];
                string categoryIcon = (string)log["categoryIcon"];
                // Categories are matched by name and type, because ids differ between devices.
                category = CategoryManager.Instance.getCategory(categoryName, categoryType);
                if (category == null)
                {

                    // Only inserts, or transfer and carry types, may create a missing category;
                    // any other log for an unknown category is dropped.
                    if (action != LogType.kLogInsert && (type != "Transfer" && type != "Carry"))
                    {

                        return;
                    }
                    // Transfer and Carry use the app's built-in categories, renamed to the logged
                    // name and icon rather than duplicated.
                    if (type == "Transfer")
                    {

                        category = CategoryManager.Instance.getTransferCategory();
                        category.Name = categoryName;
                        category.Icon = categoryIcon;
                        CategoryManager.Instance.updateCategory(null, category, false);
                    }
                    else if (type == "Carry")
                    {

                        category = CategoryManager.Instance.getCarryOverCategory();
                        category.Name = categoryName;
                        category.Icon = categoryIcon;
                        CategoryManager.Instance.updateCategory(null, category, false);
                    }
                    else
                    {

                        // Builds a synthetic category insert log and applies it through the normal
                        // category path, then looks the category up again.
                        JObject _log = new JObject();
                        _log["entity"] = "Category";
                        _log["action"] = (int)LogType.kLogInsert;
                        _log["type"] = categoryType;
                        _log["name"] = categoryName;
                        if (categoryIcon != null)
                        {

                            _log["icon"] = categoryIcon;
                        }
                        this.applyCategoryLog(_log);
                        category = CategoryManager.Instance.getCategory(categoryName, categoryType);
                        if (category == null)
                        {

                            if (Utils.crashReportingEnabled())
                            {
                                Crashes.TrackError(new Exception(), new Dictionary<string, string> { { "applyTransactionLog", "category is not in cache" }, { "categoryName", categoryName == null ? "null" : categoryName }, { "categoryNameLength", categoryName == null ? "0" : categoryName.Length.ToString() }, { "categoryType", categoryType == null ? "null" : categoryType }, { "source", source == null ? "null" : source } });
                            }

                            return;
                        }
                    }
                }
                // A missing profile name means the default profile, and profile stays null.
                string profileName = (string)log["profile"];
                if (profileName != null)
                {

                    profile = ProfileManager.Instance.getProfile(profileName);
                    if (profile == null)
                    {

                        // Only an insert may create a missing profile.
                        if (action != LogType.kLogInsert)
                        {

                            return;
                        }
                        JObject _log = new JObject();
                        _log["entity"] = "Profile";
                        _log["action"] = (int)LogType.kLogInsert;
                        _log["name"] = profileName;
                        this.applyProfileLog(_log);
                        profile = ProfileManager.Instance.getProfile(profileName);
                    }
                }
                // A missing amount makes this cast throw into the catch above, so the log is
                // skipped.
                amount = (double)(double)log["amount"];
                note = (string)log["note"];
                reconciled = this.getLogBool(log, "reconciled", false);
                recurring = this.getLogBool(log, "recurring", false);
                // Recurrence fields are read only for recurring logs. An unreadable end date means
                // no end, and a missing occurrence number stays 0.
                if (recurring)
                {

                    recurringType = (string)log["recurringType"];
                    recurringPeriod = (int)log["recurringPeriod"];
                    DateTime _endDate = (DateTime)DateUtils.getDateForJSON((string)log["endDate"]);
                    if (_endDate != DateTime.MinValue)
                    {

                        endDate = _endDate;
                    }
                    JToken _occurrence;
                    if (log.TryGetValue("occurrenceNumber", out _occurrence))
                    {

                        occurrence = (int)_occurrence;
                    }
                }
            }
            catch (Exception e)
            {
                if (Utils.crashReportingEnabled())
                {
                    Crashes.TrackError(e, new Dictionary<string, string> { { "applyTransactionLog", "set up variables" }, { "categoryName", category == null ? "null" : "not null" }, { "profile", profile == null ? "null" : "not null" }, { "date", date == DateTime.MinValue ? "null" : "not null" }, { "endDate", endDate == null ? "null" : "not null" } });
                }

                return;
            }
            SpendingTracker.Models.Transaction transaction = null;
            // A recurring insert/update is skipped when a template with the same profile, type,
            // date, category, amount within 0.001 and note exists. Otherwise transaction stays
            // null and the insert branch creates the series.
            if (action == LogType.kLogInsertUpdate && recurring)
            {
                try
                {

                    var profileForRead = profile != null ? ProfileManager.Instance.getProfileForRead(profile) : (int?)null;
                    var noteForRead = note;
                    var amountUpper = amount.Value + 0.001;
                    var amountLower = amount.Value - 0.001;
                    // Profiles are compared through getProfileForRead, so the default profile
                    // matches as whatever id it maps to.
                    var occurrence_for_delete = STDatabase.TableWhere<RecurringTransaction>(t => t.ProfileId == profileForRead && t.Type == type && t.Date == date && t.CategoryId == category.Id && t.Amount >= amountLower && t.Amount <= amountUpper && t.Note == noteForRead).FirstOrDefault();
                    if (occurrence_for_delete != null)
                    {

                        return;
                    }
                }
                catch (Exception e)
                {
                    if (Utils.crashReportingEnabled())
                    {
                        Crashes.TrackError(e, new Dictionary<string, string> { { "applyTransactionLog", "check recurring for insert/update" }, { "profile", profile == null ? "null" : "not null" }, { "category", category == null ? "null" : "not null" } });
                    }

                    return;
                }
            }
            else if ((action == LogType.kLogUpdate || action == LogType.kLogDelete || action == LogType.kLogDeleteAll || action == LogType.kLogInsertUpdate))
            {
                // Finds the local transaction the log refers to. Updates match on the logged
                // original values, deletes and non-recurring insert/updates match on the current
                // values, and deletes that carry an occurrence number match on that number instead
                // of the date.
                Profile recurringProfile = null;
                Strategy strategy = null; ;
                try
                {
                    // Each missing original field returns early, because no reliable match is
                    // possible.
                    if (action == LogType.kLogUpdate)
                    {
                        var originalType = (string)log["originalType"];
                        var originalDate = (DateTime)DateUtils.getDateForJSON((string)log["originalDate"]);
                        if (originalDate == DateTime.MinValue)
                        {

                            return;
                        }
                        string originalCategoryName = (string)log["originalCategoryName"];
                        string originalCategoryType = (string)log["originalCategoryType"];
                        string originalNote = (string)log["originalNote"];
                        var noteForRead = originalNote;
                        var originalCategory = CategoryManager.Instance.getCategory(originalCategoryName, originalCategoryType);
                        if (originalCategory == null)
                        {

                            return;
                        }
                        Profile originalProfile = null;
                        string originalProfileName = (string)log["originalProfile"];
                        if (originalProfileName != null)
                        {

                            originalProfile = ProfileManager.Instance.getProfile(originalProfileName);
                            if (originalProfile == null)
                            {

                                return;
                            }
                        }
                        var profileForRead = originalProfile != null ? ProfileManager.Instance.getProfileForRead(originalProfile) : (int?)null;
                        double originalAmount = (double)(double)log["originalAmount"];
                        bool originalRecurring = this.getLogBool(log, "originalRecurring", false);
                        var amountUpper = originalAmount + 0.001;
                        var amountLower = originalAmount - 0.001;
                        // Future occurrences of a series may not exist locally yet. Transactions
                        // from the start of the current range through the end of the range holding
                        // the date are generated first so that one can be matched.
                        if (originalRecurring && originalDate > DateTime.Now)
                        {

                            recurringProfile = originalProfile != null ? originalProfile : ProfileManager.Instance.DefaultProfile;
                            strategy = StrategyManager.Instance.getStrategy(recurringProfile);
                            var frequency = DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency);
                            // Offset of the date's range from the current one; board is the
                            // current range and board2 the target range, each a start/end pair.
                            var offset = DateUtils.getRangeOffsetForDate((int)frequency, originalDate, strategy.MonthStartDay, strategy.WeekStartDay);
                            var board2 = DateUtils.getDateRange(offset, frequency, strategy.MonthStartDay, strategy.WeekStartDay, false);
                            var board = DateUtils.getDateRange(0, frequency, strategy.MonthStartDay, strategy.WeekStartDay, false);
                            TransactionManager.Instance.getTransactions(board[0], board2[1], false, false, recurringProfile);
                            #pragma warning disable XA0009
                            Utils.logDebug(String.Format("Repeating transactions generated from: {0} to: {1}", board[0], board2[1]));
                            #pragma warning restore XA0009
                        }
                        // Recurring status is part of the match, so a one-off and an occurrence
                        // with the same values are not confused.
                        transaction = STDatabase.TableWhere<SpendingTracker.Models.Transaction>(t => t.ProfileId == profileForRead && t.Type == originalType && t.Date == originalDate && t.CategoryId == originalCategory.Id && t.Amount >= amountLower && t.Amount <= amountUpper && t.Recurring == originalRecurring && t.Note == noteForRead).FirstOrDefault();
                    }
                    else
                    {
                        var profileForRead = profile != null ? ProfileManager.Instance.getProfileForRead(profile) : (int?)null;
                        var noteForRead = note;
                        var amountUpper = amount.Value + 0.001;
                        var amountLower = amount.Value - 0.001;
                        // The same pre-generation is done for deletes of future occurrences.
                        if (((action == LogType.kLogDelete || action == LogType.kLogDeleteAll) && recurring && date > DateTime.Now))
                        {

                            recurringProfile = profile != null ? profile : ProfileManager.Instance.DefaultProfile;
                            strategy = StrategyManager.Instance.getStrategy(recurringProfile);
                            var frequency = DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency);
                            var offset = DateUtils.getRangeOffsetForDate((int)frequency, date, strategy.MonthStartDay, strategy.WeekStartDay);
                            var board2 = DateUtils.getDateRange(offset, frequency, strategy.MonthStartDay, strategy.WeekStartDay, false);
                            var board = DateUtils.getDateRange(0, frequency, strategy.MonthStartDay, strategy.WeekStartDay, false);
                            TransactionManager.Instance.getTransactions(board[0], board2[1], false, false, recurringProfile);
                            #pragma warning disable XA0009
                            Utils.logDebug(String.Format("Repeating transactions generated from: {0} to: {1}", board[0], board2[1]));
                            #pragma warning restore XA0009
                        }
                        // Deletes that carry an occurrence number match on it, so a moved
                        // occurrence is still found.
                        if ((action == LogType.kLogDelete && occurrence > 0))
                        {

                            transaction = STDatabase.TableWhere<SpendingTracker.Models.Transaction>(t => t.ProfileId == profileForRead && t.Type == type && t.OccurrenceNumber == occurrence && t.CategoryId == category.Id && t.Amount >= amountLower && t.Amount <= amountUpper && t.Recurring == recurring && t.Note == noteForRead).FirstOrDefault();
                        }
                        else
                        {

                            transaction = STDatabase.TableWhere<SpendingTracker.Models.Transaction>((SpendingTracker.Models.Transaction t) => t.ProfileId == profileForRead && t.Type == type && t.Date == date && t.CategoryId == category.Id && t.Amount >= amountLower && t.Amount <= amountUpper && t.Recurring == recurring && t.Note == noteForRead).FirstOrDefault();
                        }
                    }
                }
                catch (Exception e)
                {
                    if (Utils.crashReportingEnabled())
                    {
                        Crashes.TrackError(e, new Dictionary<string, string> { { "applyTransactionLog", "get match for update or delete" }, { "profile", profile == null ? "null" : "not null" }, { "category", category == null ? "null" : "not null" }, { "recurringProfile", recurringProfile == null ? "null" : "not null" }, { "strategy", strategy == null ? "null" : "not null" } });
                    }

                    return;
                }
            }
            // Carry entries are kept as a single row per date range rather than matched like other
            // transactions.
            if (type == "Carry")
            {

                Profile carryProfile = null;
                Strategy strategy = null;
                try
                {
                    carryProfile = profile != null ? profile : ProfileManager.Instance.DefaultProfile;
                    strategy = carryProfile.getStrategy();
                    // Ignored unless the profile's strategy uses carry-over.
                    if (!strategy.BudgetCarryOver)
                    {

                        return;
                    }
                    var frequency = DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency);
                    var offset = DateUtils.getRangeOffsetForDate((int)frequency, date, strategy.MonthStartDay, strategy.WeekStartDay);
                    // Only the current or past ranges, with offset 0 or below, are updated; future
                    // ones are left alone.
                    if (offset > 0)
                    {

                        return;
                    }
                    var board = DateUtils.getDateRange(offset, frequency, strategy.MonthStartDay, strategy.WeekStartDay, false);
                    var activeProfileId = ProfileManager.Instance.getProfileForRead(carryProfile);
                    var carryStartDate = board[0];
                    var carryEndDate = board[1];
                    var carry = STDatabase.TableWhere<SpendingTracker.Models.Transaction>(t => t.ProfileId == activeProfileId && t.Date >= carryStartDate && t.Date <= carryEndDate && t.Type == "Carry").OrderBy(t => t.Date).ToList<SpendingTracker.Models.Transaction>();
                    SpendingTracker.Models.Transaction carryTransaction;
                    // Keeps the earliest carry row in the range and deletes the rest, so exactly
                    // one is updated.
                    if (carry.Count > 1)
                    {

                        for (int i = 1; i < carry.Count; i++)
                        {

                            STDatabase.DeleteTransaction(carry[i]);
                        }
                    }

                    carryTransaction = carry.Count == 0 ? null : carry[0];
                    if (carryTransaction == null)
                    {

                        // With no row in the range, a new carry dated at the logged date is
                        // created.
                        carryTransaction = new SpendingTracker.Models.Transaction() { Type = "Carry", Date = date, CategoryId = CategoryManager.Instance.getCarryOverCategory().Id, ProfileId = profile?.Id };
                    }
                    carryTransaction.Amount = amount.Value;
                    STDatabase.SaveItem(carryTransaction);
                    // Cached carry values are dropped so they are recomputed from the saved
                    // amount.
                    TransactionManager.Instance.deleteCachedCarrys(carryProfile, carryTransaction);
                }
                catch (Exception e)
                {
                    if (Utils.crashReportingEnabled())
                    {
                        Crashes.TrackError(e, new Dictionary<string, string> { { "applyTransactionLog", "update carry" }, { "profile", profile == null ? "null" : "not null" }, { "carryProfile", carryProfile == null ? "null" : "not null" }, { "strategy", strategy == null ? "null" : "not null" } });
                    }
                }
            }
            else if (action == LogType.kLogInsert || (action == LogType.kLogInsertUpdate && transaction == null))
            {
                try
                {

                    // Reached for inserts, and for insert/updates that found no matching
                    // transaction. An insert/update that did match falls through every branch and
                    // changes nothing.
                    Utils.logDebug("Insert new transaction");
                    var transaction_ = new SpendingTracker.Models.Transaction();
                    transaction_.ProfileId = profile?.Id;
                    transaction_.Date = date;
                    transaction_.Type = type;
                    transaction_.CategoryId = category.Id;
                    transaction_.Amount = amount.Value;
                    transaction_.Note = note;
                    transaction_.Reconciled = reconciled;
                    transaction_.Recurring = recurring;
                    transaction_.IsNew = true;
                    // A recurring insert first saves a new template, so the transaction can point
                    // at its id.
                    if (recurring)
                    {

                        var recurring_ = TransactionManager.Instance.newRecurringTransaction(transaction_);
                        recurring_.RecurringPeriod = recurringPeriod;
                        recurring_.RecurringType = recurringType;
                        recurring_.EndDate = endDate;
                        STDatabase.SaveItem(recurring_);
                        transaction_.RecurringTransaction = recurring_;
                        transaction_.RecurringTransactionId = recurring_.Id;
                    }
                    // The trailing false arguments are passed in every apply path here, as for the
                    // category and profile calls with false.
                    TransactionManager.Instance.updateTransaction(null, transaction_, false, false);
                }
                catch (Exception e)
                {
                    if (Utils.crashReportingEnabled())
                    {
                        Crashes.TrackError(e, new Dictionary<string, string> { { "applyTransactionLog", "insert" }, { "profile", profile == null ? "null" : "not null" }, { "category", category == null ? "null" : "not null" } });
                    }
                }
            }
            else if (transaction != null)
            {

                // Overwrites the matched transaction with the logged current values.
                if (action == LogType.kLogUpdate)
                {
                    try
                    {

                        Utils.logDebug("Update transaction");
                        // WasRecurring records that the row was recurring before this update.
                        if (transaction.Recurring)
                        {

                            transaction.WasRecurring = true;
                        }

                        transaction.ProfileId = profile?.Id;
                        transaction.Type = type;
                        transaction.Date = date;
                        transaction.CategoryId = category.Id;
                        transaction.Amount = amount.Value;
                        transaction.Note = note;
                        transaction.Reconciled = reconciled;
                        transaction.Recurring = recurring;
                        // A series turned into a one-off keeps its old template object but loses
                        // the template id.
                        if (!recurring && transaction.WasRecurring)
                        {

                            transaction.RecurringTransaction = transaction.getRecurringTransaction();
                            transaction.RecurringTransactionId = null;
                        }
                        // A transaction that becomes recurring gets a new saved template when it
                        // has none.
                        if (recurring)
                        {

                            var recurring_ = transaction.getRecurringTransaction();
                            if (recurring_ == null)
                            {

                                recurring_ = TransactionManager.Instance.newRecurringTransaction(transaction);
                                recurring_.IsNew = true;
                                STDatabase.SaveItem(recurring_);
                            }
                            recurring_.RecurringPeriod = recurringPeriod;
                            recurring_.RecurringType = recurringType;
                            recurring_.EndDate = endDate;
                            transaction.RecurringTransaction = recurring_;
                            transaction.RecurringTransactionId = recurring_.Id;
                        }
                        // Recurring updates use UpdateSingle, so only this occurrence changes.
                        TransactionManager.EditMode editMode = transaction.Recurring ? TransactionManager.EditMode.UpdateSingle : TransactionManager.EditMode.None;
                        TransactionManager.Instance.updateTransaction(null, transaction, editMode, false, false);
                    }
                    catch (Exception e)
                    {
                        if (Utils.crashReportingEnabled())
                        {
                            Crashes.TrackError(e, new Dictionary<string, string> { { "applyTransactionLog", "update" }, { "profile", profile == null ? "null" : "not null" }, { "category", category == null ? "null" : "not null" } });
                        }
                    }
                }
                else if ((action == LogType.kLogDelete || action == LogType.kLogDeleteAll))
                {

                    Utils.logDebug("Delete transaction");
                    // DeleteAll removes the whole series; Delete removes only the matched
                    // transaction.
                    var editMode = action == LogType.kLogDeleteAll ? TransactionManager.EditMode.DeleteAll : TransactionManager.EditMode.DeleteSingle;
                    TransactionManager.Instance.removeTransaction(null, transaction, editMode, false);
                }
            }
        }

        /// <summary>
        /// Replays one category log. Categories are matched by type and name, using the original
        /// pair for updates. Unmatched inserts create the category, or rename the built-in one for
        /// Carry or Transfer, and matched logs update or delete it.
        /// </summary>
        private void applyCategoryLog(JObject log)
        {

            var action = (LogType)(int)log["action"];
            string type = (string)log["type"];
            string name = (string)log["name"];
            string icon = (string)log["icon"];
            string colour = (string)log["colour"];
            Category category = null;
            // kLogDeleteAll is not looked up, so such a log has no effect.
            if (action == LogType.kLogUpdate || action == LogType.kLogDelete || action == LogType.kLogInsertUpdate || action == LogType.kLogInsert)
            {
                if (action == LogType.kLogUpdate)
                {
                    string originalType = (string)log["originalType"];
                    string originalName = (string)log["originalName"];
                    category = STDatabase.TableWhere<Category>(c => c.Type == originalType && c.Name == originalName).FirstOrDefault();
                }
                else
                {
                    category = STDatabase.TableWhere<Category>(c => c.Type == type && c.Name == name).FirstOrDefault();
                }
            }
            if ((action == LogType.kLogInsert || action == LogType.kLogInsertUpdate))
            {
                if (category == null)
                {
                    // Carry and Transfer are never added as new categories; the existing built-in
                    // ones are renamed instead.
                    if (type == "Carry" || type == "Transfer")
                    {

                        if (type == "Carry")
                        {

                            category = CategoryManager.Instance.getCarryOverCategory();
                        }
                        else
                        {

                            category = CategoryManager.Instance.getTransferCategory();
                        }
                        category.Name = name;
                        category.Icon = icon;
                        category.Colour = colour;
                        CategoryManager.Instance.updateCategory(null, category, false);

                        return;
                    }
                    Utils.logDebug("Insert new category");
                    var category_ = new Category() { Type = type, Name = name, Icon = icon, Colour = colour };
                    CategoryManager.Instance.addCategory(null, category_, false);

                    return;
                }
            }
            // A plain insert for a category that already exists changes nothing.
            if (category != null)
            {

                if (action == LogType.kLogUpdate || action == LogType.kLogInsertUpdate)
                {

                    Utils.logDebug("Update category");
                    category.Type = type;
                    category.Name = name;
                    category.Icon = icon;
                    category.Colour = colour;
                    CategoryManager.Instance.updateCategory(null, category, false);
                }
                else if (action == LogType.kLogDelete)
                {

                    Utils.logDebug("Delete category");
                    CategoryManager.Instance.removeCategory(null, category, false);
                }
                else if (action == LogType.kLogInsert)
                {

                    Utils.logDebug("Category already exists");
                }
            }
        }

        /// <summary>
        /// Replays one profile log. The default profile is resolved by its isDefault flag and keeps
        /// its own name. Other profiles are matched by name, or by original name for updates;
        /// unmatched inserts add a profile, and deletes remove its carry-over transactions before
        /// the profile.
        /// </summary>
        private void applyProfileLog(JObject log)
        {

            var action = (LogType)(int)log["action"];
            string name = (string)log["name"];
            bool isDefault = this.getLogBool(log, "isDefault", false);
            string colour = (string)log["colour"];
            // A missing starting balance is read as 0.
            double startingBalance = log.Value<double?>("startingBalance") ?? 0.0;
            // A missing or unreadable starting date becomes null.
            DateTime? startingDate = log.Value<string>("startingDate") != null ? (DateTime?)DateUtils.getDateForJSON((string)log["startingDate"]) : (DateTime?)null;
            if (startingDate == DateTime.MinValue)
            {

                startingDate = null;
            }
            Profile profile = null;
            if (action == LogType.kLogUpdate || action == LogType.kLogDelete || action == LogType.kLogInsertUpdate || action == LogType.kLogInsert)
            {
                // isDefault wins over any name, so the default profile matches even when it is
                // named differently on each device.
                if (isDefault)
                {

                    profile = ProfileManager.Instance.DefaultProfile;
                }
                else if (action == LogType.kLogUpdate)
                {
                    string originalName = (string)log["originalName"];
                    profile = STDatabase.TableWhere<Profile>(c => c.Name == originalName).FirstOrDefault();
                }
                else
                {
                    profile = STDatabase.TableWhere<Profile>(c => c.Name == name).FirstOrDefault();
                }
            }
            if ((action == LogType.kLogInsert || action == LogType.kLogInsertUpdate))
            {
                if (profile == null)
                {

                    Utils.logDebug("Insert new profile");
                    var profile_ = new Profile() { Name = name, Colour = colour, StartingBalance = startingBalance, StartingDate = startingDate, IsNew = true };
                    ProfileManager.Instance.addProfile(null, profile_, false);

                    return;
                }
            }
            if (profile != null)
            {

                if (action == LogType.kLogUpdate || action == LogType.kLogInsertUpdate)
                {

                    Utils.logDebug("Update profile");
                    // The default profile keeps its local name.
                    if (!isDefault)
                    {

                        profile.Name = name;
                    }
                    profile.Colour = colour;
                    profile.StartingBalance = startingBalance;
                    profile.StartingDate = startingDate;
                    ProfileManager.Instance.updateProfile(null, profile, false);
                }
                else if (action == LogType.kLogDelete)
                {

                    Utils.logDebug("Delete profile");
                    // Carry-over transactions are deleted before the profile itself is removed.
                    TransactionManager.Instance.deleteCarryOverTransactions(profile);
                    ProfileManager.Instance.removeProfile(null, profile, false);
                }
                else if (action == LogType.kLogInsert)
                {

                    Utils.logDebug("Profile already exists");
                }
            }
        }

        /// <summary>
        /// Replays one strategy log for the profile it names, or for the default profile. A plain
        /// insert always adds a strategy; insert/update adds one only if none exists, and otherwise
        /// it and update overwrite the fields.
        /// </summary>
        private void applyStrategyLog(JObject log)
        {

            var action = (LogType)(int)log["action"];
            string source = (string)log["source"];
            string profileName = log.Value<string>("profileName");
            bool isDefault = this.getLogBool(log, "isDefault", false);
            // An unknown profile name leaves profile null, and the strategy is then matched or
            // created with a null ProfileId.
            Profile profile = isDefault ? ProfileManager.Instance.DefaultProfile : ProfileManager.Instance.getProfile(profileName);
            double budgetAmount = (double)(double)log["budgetAmount"];
            bool carryOver = this.getLogBool(log, "carryOver", false);
            bool budgetMode = this.getLogBool(log, "budgetMode", false);
            bool budgetIncludeIncome = this.getLogBool(log, "budgetIncludeIncome", false);
            bool bankAccountMode = this.getLogBool(log, "bankAccountMode", false);
            bool carryPositiveOnly = this.getLogBool(log, "carryPositiveOnly", false);
            bool carryIncreasesIncome = this.getLogBool(log, "carryIncreasesIncome", false);
            bool carryForecast = this.getLogBool(log, "carryForecast", false);
            string dateRangeFrequency = (string)log["dateRangeFrequency"];
            bool hideFutureTransactions = this.getLogBool(log, "hideFutureTransactions", false);
            int monthStartDay = (int)log["monthStartDay"];
            int weekStartDay = (int)log["weekStartDay"];
            // Week start days from iOS are shifted down by one, wrapping 1 to 7. For example, 2
            // becomes 1 and 1 becomes 7.
            if (source != null && source == "ios")
            {
                //convert ios to android
                weekStartDay = weekStartDay == 1 ? 7 : weekStartDay - 1;
            }
            Strategy strategy = null;
            // A plain insert does no lookup, so it never updates an existing strategy.
            if (action == LogType.kLogUpdate || action == LogType.kLogDelete || action == LogType.kLogInsertUpdate)
            {
                var profileForRead = profile != null ? (int?)profile.Id : null;
                strategy = STDatabase.TableWhere<Strategy>(s => s.ProfileId == profileForRead).FirstOrDefault();
            }
            // && binds tighter than ||, so this reads as insert, or insert/update with no existing
            // strategy.
            if ((action == LogType.kLogInsert || action == LogType.kLogInsertUpdate && strategy == null))
            {

                var strategy_ = new Strategy();
                strategy_.ProfileId = profile != null ? (int?)profile.Id : null;
                strategy_.BudgetAmount = budgetAmount;
                strategy_.BudgetCarryOver = carryOver;
                strategy_.BudgetMode = budgetMode;
                strategy_.BudgetIncludeIncome = budgetIncludeIncome;
                strategy_.BankAccountMode = bankAccountMode;
                strategy_.CarryPositiveOnly = carryPositiveOnly;
                strategy_.CarryIncreasesIncome = carryIncreasesIncome;
                strategy_.CarryForecast = carryForecast;
                strategy_.DateRangeFrequency = dateRangeFrequency;
                strategy_.HideFutureTransactions = hideFutureTransactions;
                strategy_.MonthStartDay = monthStartDay;
                strategy_.WeekStartDay = weekStartDay;
                StrategyManager.Instance.addStrategy(null, strategy_, false);
                return;
            }
            if (strategy != null)
            {

                if (action == LogType.kLogUpdate || action == LogType.kLogInsertUpdate)
                {

                    // Compared before overwriting. CarryIncreasesIncome, CarryForecast and
                    // HideFutureTransactions are left out, so changes to them alone keep the
                    // existing carry-over transactions.
                    var carryChanged = strategy.BudgetCarryOver != carryOver || strategy.CarryPositiveOnly != carryPositiveOnly || strategy.BankAccountMode != bankAccountMode || strategy.DateRangeFrequency != dateRangeFrequency || strategy.MonthStartDay != monthStartDay || strategy.WeekStartDay != weekStartDay || strategy.BudgetMode != budgetMode || strategy.BudgetIncludeIncome != budgetIncludeIncome || strategy.BudgetAmount < (budgetAmount - 0.001) || strategy.BudgetAmount > (budgetAmount + 0.001);

                    Utils.logDebug("Update strategy");
                    strategy.BudgetAmount = budgetAmount;
                    strategy.BudgetCarryOver = carryOver;
                    strategy.BudgetMode = budgetMode;
                    strategy.BudgetIncludeIncome = budgetIncludeIncome;
                    strategy.BankAccountMode = bankAccountMode;
                    strategy.CarryPositiveOnly = carryPositiveOnly;
                    strategy.CarryIncreasesIncome = carryIncreasesIncome;
                    strategy.CarryForecast = carryForecast;
                    strategy.DateRangeFrequency = dateRangeFrequency;
                    strategy.HideFutureTransactions = hideFutureTransactions;
                    strategy.MonthStartDay = monthStartDay;
                    strategy.WeekStartDay = weekStartDay;
                    StrategyManager.Instance.updateStrategy(null, strategy, false);

                    // Carry amounts depend on these settings, so they are deleted to be
                    // recomputed.
                    if (profile != null & carryChanged)
                    {

                        TransactionManager.Instance.deleteCarryOverTransactions(profile);
                    }
                }
            }
        }

        /// <summary>
        /// Records the device's new position before parsing. A log that fails to parse or apply is
        /// not retried on the next pass.
        /// </summary>
        private void applyLog(NewLog newLog)
        {
            Utils.setOptionValueForKey(newLog.DeviceId + "_last_log_applied", newLog.LastLogKey);
            JObject log = null;
            try
            {

                String text = System.Text.Encoding.UTF8.GetString(newLog.Data, 0, newLog.Data.Length);
                log = JObject.Parse(text);
            }
            catch (Exception e)
            {

                Utils.logDebug(String.Format("JSON Deserialization failed: {0}", e.ToString()));

                return;
            }
            // Dispatches on the entity name, and unknown entities are ignored.
            var entity = (string)log["entity"];
            if (entity == "Transaction")
            {

                this.applyTransactionLog(log);
            }
            else if (entity == "Category")
            {

                this.applyCategoryLog(log);
            }
            else if (entity == "Profile")
            {

                this.applyProfileLog(log);
            }
            else if (entity == "Strategy")
            {

                this.applyStrategyLog(log);
            }
        }

        private async Task applyLogs()
        {

            await this.applyLogsNow();
        }

        /// <summary>
        /// Downloads the other devices' changed files, gathers every log past each device's stored
        /// position, and applies them in the order of their sorted names. A failed change listing
        /// leaves the folder list empty, so nothing is applied.
        /// </summary>
        private async Task applyLogsNow()
        {

            List<string> changedDeviceFolders = new List<string>();
            var d = await this.getChanges();
            // getChanges returns null when listing failed, and the cursor is then left unchanged.
            if (d != null)
            {

                changedDeviceFolders = await this.cacheChanges(d);
            }

            var newLogs = getNewLogs(changedDeviceFolders);
            if (newLogs.Count == 0)
            {

                Utils.logDebug("All logs previously applied");

                return;
            }
            var count = newLogs.Count;
            // 10 or more logs get a progress HUD starting at 0; fewer get a "Syncing..." toast.
            await DropboxManager.showHUD("Syncing...", count >= DropboxManager.BATCH_SIZE ? 0 : -1);
            this.cancelDelta();
            Utils.logDebug("Apply logs from other devices");
            var orderedKeys = new List<string>(newLogs.Keys);
            // Logs from all devices are merged and applied in the order of their sorted names.
            orderedKeys.Sort();
            await this.applyLogsOnMainQueue(newLogs, orderedKeys, 0);
        }

        /// <summary>
        /// Applies up to BATCH_SIZE logs per call and recurses for the rest, updating the HUD
        /// between batches. When all are applied, the app's model is refreshed on the main thread.
        /// </summary>
        private async Task applyLogsOnMainQueue(Dictionary<string, NewLog> newLogs, IList<string> orderedKeys, int from)
        {

            Utils.logDebug("Applying logs on main queue from other devices");
            var count = orderedKeys.Count;
            bool done = false;
            for (int i = from; i < from + BATCH_SIZE; i++)
            {

                if (i >= count)
                {

                    done = true;
                    break;
                }
                String key = orderedKeys[i];
                NewLog nextLog = newLogs[key];
                this.applyLog(nextLog);
            }
            if (done)
            {

                Utils.logDebug("Finished syncing for other devices");

                // Posted to the main looper, so refreshModel runs on the UI thread.
                new Handler(Looper.MainLooper).Post(new Action(() => { SpendingTrackerApp.Instance.refreshModel(); }));

                this.cancelDelta();
                DropboxManager.dismissHUD();
            }
            else
            {

                // Share already applied. For example, 25 logs after the first batch give 10/25*100
                // = 40%.
                var nextPercent = ((float)(from + BATCH_SIZE) / (float)count) * 100;
                Utils.logDebug(String.Format("Next batch: {0}, remaining logs: {1}", nextPercent, (count - (from + BATCH_SIZE))));
                await DropboxManager.showHUD("Syncing...", (int)nextPercent);
                await this.applyLogsOnMainQueue(newLogs, orderedKeys, from + BATCH_SIZE);
            }
        }

        /// <summary>
        /// Appends ":&lt;device name&gt;" only when the name is not empty, giving for example
        /// "3:7:&lt;name&gt;" or just "3:7".
        /// </summary>
        private string getInfoString(string baseInfo)
        {

            String deviceName = Utils.getDeviceName();
            if (deviceName.Length == 0)
            {

                return baseInfo;
            }

            return baseInfo + ":" + Utils.getDeviceName();
        }

        /// <summary>
        /// Deletes this device's numbered sync files from 1 upward; errors are only logged.
        /// </summary>
        private void handleCorruptInfoFile()
        {
            try
            {
                Utils.logDebug("Handle corrupt info file");
                this.removeSyncFiles();
            }
            catch (Exception ex)
            {
                Utils.logDebug(ex.ToString());
            }
        }

        /// <summary>
        /// Resets the info file to "1:1" and deletes the sync files, so the log being added becomes
        /// the only entry, at file 1 slot 1.
        /// </summary>
        private void handleCorruptSyncFile()
        {
            try
            {
                Utils.logDebug("Handle corrupt sync file");
                this.writeText(this.getOwnInfoPath(), this.getInfoString("1:1"));
                this.removeSyncFiles();
            }
            catch (Exception ex)
            {
                Utils.logDebug(ex.ToString());
            }
        }

        private void removeSyncFiles()
        {

            this.removeSyncFiles(1);
        }

        /// <summary>
        /// Deletes consecutively numbered files from startFileName and stops at the first number
        /// that is missing, so files after a gap remain.
        /// </summary>
        private void removeSyncFiles(Int32 startFileName)
        {
            try
            {
                Int32 fileName = startFileName;

                String pathOwnSyncFile = this.getOwnSyncFilePath(fileName.ToString());
                while (this.fileExists(pathOwnSyncFile))
                {

                    File.Delete(pathOwnSyncFile);
                    pathOwnSyncFile = this.getOwnSyncFilePath((++fileName).ToString());
                }
            }
            catch (Exception ex)
            {

                Utils.logDebug(ex.ToString());
            }
        }

        /// <summary>
        /// Gzip-compresses into a memory stream. The stream is left open so its bytes can be read
        /// after the gzip writer is disposed.
        /// </summary>
        public static Byte[] Compress(Byte[] decompressed)
        {

            using (var ms = new MemoryStream())
            {

                // Disposing the gzip stream flushes the trailing block, so ToArray must come after
                // this using ends.
                using (var gzip = new GZipStream(ms, CompressionMode.Compress, true))
                {

                    gzip.Write(decompressed, 0, decompressed.Length);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads the gzip stream in 4096-byte chunks until Read returns 0, and returns all bytes
        /// read.
        /// </summary>
        public static Byte[] Decompress(Byte[] compressed)
        {

            using (var gzip = new GZipStream(new MemoryStream(compressed), CompressionMode.Decompress))
            {

                byte[] buffer = new byte[4096];
                using (var memory = new MemoryStream())
                {

                    int count = 0;
                    do
                    {

                        count = gzip.Read(buffer, 0, 4096);
                        if (count > 0)
                        {

                            memory.Write(buffer, 0, count);
                        }
                    }
                    while (count > 0);

                    return memory.ToArray();
                }
            }
        }

        /// <summary>
        /// Appends one log to this device's files. It reads the last position from info.txt,
        /// advances it, writes the new position back first, and then rewrites the target file with
        /// the new name and payload added. Setting upload_cache wakes the upload loop.
        /// </summary>
        private void addLog(string logString, string logName)
        {
            // File.ReadAllText throws when info.txt is missing, and that exception reaches the
            // caller.
            string info = this.readText(this.getOwnInfoPath());
            IList<string> components = info == null ? null : info.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            // Fewer than two fields counts as corrupt, and the position restarts from 1:0, so the
            // next slot is 1:1.
            string lastFileName = components == null || components.Count < 2 ? "1" : components[0];
            string lastIndexName = components == null || components.Count < 2 ? "0" : components[1];
            string fileName = this.getNextFileName(lastFileName, lastIndexName);
            string indexName = this.getNextIndexName(lastIndexName);
            // For example, info "3:100:Phone" is rewritten as "4:1:Phone", and the log goes to
            // file 4, which starts out empty.
            this.writeText(this.getOwnInfoPath(), this.getInfoString(string.Format("{0}:{1}", fileName, indexName)));
            // For a corrupt info file, the old sync files are deleted so that numbering restarts
            // cleanly.
            if (components == null || components.Count < 2)
            {

                this.handleCorruptInfoFile();
            }
            string path = this.getOwnSyncFilePath(fileName);
            String text = null;
            List<string> logs = new List<string>();
            // A missing target file starts as an empty list, which is the normal case at slot 1.
            bool exists = this.fileExists(path);
            try
            {

                if (exists)
                {

                    var decompressed = DropboxManager.Decompress(this.readBytes(path));
                    text = System.Text.Encoding.UTF8.GetString(decompressed, 0, decompressed.Length);
                    logs = new List<string>(text.Split(new string[] { DELIMITER }, StringSplitOptions.RemoveEmptyEntries));
                }
            }
            catch (Exception e)
            {

                // An unreadable target file is replaced: the sync files are cleared, info is reset
                // to 1:1, and this log starts file 1.
                if (exists)
                {

                    this.handleCorruptSyncFile();
                    fileName = "1";
                    path = this.getOwnSyncFilePath(fileName);
                }
            }

            // The name goes before the payload, keeping the alternating layout that readers index
            // into.
            logs.Add(logName);
            logs.Add(logString);
            text = String.Join(DELIMITER, logs);
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
            Byte[] compressed = DropboxManager.Compress(bytes);
            this.writeBytes(path, compressed);
            // Signals the upload loop that the local files changed.
            Utils.setOptionValueForKey("upload_cache", true);
            Utils.logDebug(string.Format("Added log {0} to device path: {1}", string.Format("'{0}:{1}'", fileName, indexName), Utils.getUUID().ToString()));
        }

        /// <summary>
        /// Serialises the fields, tagged with source "android", into a log named from the current
        /// time. It waits until that name differs from the previous one, then appends it at once,
        /// queues it in batch mode, or hands it to a background task.
        /// </summary>
        private string writeLog(Dictionary<string, object> fields)
        {

            fields["source"] = "android";
            string log = JsonConvert.SerializeObject(fields);
            string previous_log_name = (string)Utils.getOptionValueForKey("previous_log_file_name", typeof(string));
            string log_name = string.Format("{0}.log", DateUtils.getDateForFileName(DateTime.Now));
            // Keeps regenerating the name until the clock yields a different one, so two logs
            // never share a name.
            while (previous_log_name != null && (log_name == previous_log_name))
            {
                #pragma warning disable XA0009
                Utils.logDebug(string.Format("Log name '{0}' already exists", log_name));
                #pragma warning restore XA0009

                log_name = string.Format("{0}.log", DateUtils.getDateForFileName(DateTime.Now));
            }
            Utils.setOptionValueForKey("previous_log_file_name", log_name);
            // During the initial sync the semaphore is already held, so the log is appended
            // synchronously.
            if (syncingExisting)
            {

                this.addLog(log, log_name);
            }
            else if (batchAddlogs != null)
            {

                this.queueBatchAddLog(log, log_name);
            }
            else
            {

                this.addLogInBackground(log, log_name);
            }

            return log_name;
        }

        /// <summary>
        /// Copies every file in this device's remote folder into the local device folder. The flag
        /// is cleared only when all downloads succeed, and any error is silently ignored.
        /// </summary>
        private async Task downloadOwnLogs()
        {
            try
            {
                var result = await this.dropboxClient.Files.ListFolderAsync("/Sync/" + Utils.getUUID().ToString(), false, false, false, false, true, null, null, null, true);
                foreach (var entry in result.Entries)
                {

                    // Substring(6) drops the leading "/Sync/", so "/Sync/ABC/5" is logged as
                    // "ABC/5".
                    Utils.logDebug("Download own log: " + entry.PathDisplay.Substring(6));
                    var response = await this.dropboxClient.Files.DownloadAsync(entry.PathDisplay);
                    var byteArray = await response.GetContentAsByteArrayAsync();
                    // Passing DevicePath as the folder makes Path.Combine return a path inside
                    // DevicePath.
                    this.writeBytes(this.getSyncFilePath(this.DevicePath, entry.Name), byteArray);
                }
                Utils.setOptionValueForKey("download_own_logs", false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a transaction log. Updates also carry the original values so receivers can find
        /// the old row, and recurring insert/updates carry the template's values. A category still
        /// marked new is logged as an insert first.
        /// </summary>
        private void _logTransaction(SpendingTracker.Models.Transaction transaction, Dictionary<string, object> originalKeys, LogType action)
        {

            if (!this.cloudEnabled())
            {

                return;
            }
            // A transaction without a category cannot be matched on other devices, so nothing is
            // logged.
            if (transaction.Category == null)
            {

                return;
            }
            if (transaction.Category.IsNew)
            {

                // Logged before the transaction, so the category insert gets the earlier log name
                // and is applied first.
                DropboxManager.logCategory(transaction.Category, null, LogType.kLogInsert);
            }

            Dictionary<string, object> log = new Dictionary<string, object>();
            log["entity"] = "Transaction";
            // Stored as the enum; JsonConvert writes it as its integer value.
            log["action"] = action;
            // Updates need originalKeys with type, date, category, amount and recurring; profile
            // and note are optional.
            if (action == LogType.kLogUpdate)
            {

                log["originalType"] = originalKeys["type"];
                log["originalDate"] = DateUtils.getDateStringForJSON((DateTime)originalKeys["date"]);
                var category = (Category)originalKeys["category"];
                if (category == null)
                {

                    category = transaction.Category;
                }
                log["originalCategoryName"] = category.Name;
                log["originalCategoryType"] = category.Type;
                if (originalKeys.TryGetValue("profile", out object _profile))
                {

                    // A present but null original profile is logged under the default profile's
                    // name.
                    if (_profile == null)
                    {

                        _profile = ProfileManager.Instance.DefaultProfile;
                    }
                    log["originalProfile"] = ((Profile)_profile).Name;
                }
                log["originalAmount"] = originalKeys["amount"];
                log["originalRecurring"] = originalKeys["recurring"];
                if (originalKeys.TryGetValue("note", out object _note))
                {
                    log["originalNote"] = (string)_note;
                }
            }
            RecurringTransaction recurringTransaction = null;
            // Insert/update of a recurring transaction logs the series template, which is what the
            // receiver compares against its templates.
            if (action == LogType.kLogInsertUpdate && transaction.Recurring)
            {

                recurringTransaction = transaction.getRecurringTransaction();
                log["type"] = recurringTransaction.Type;
                log["date"] = DateUtils.getDateStringForJSON(recurringTransaction.Date);
                var category = CategoryManager.Instance.getCategory(recurringTransaction.CategoryId);
                if (category == null)
                {

                    category = transaction.Category;
                }
                log["categoryName"] = category.Name;
                log["categoryType"] = category.Type;
                if (category.Icon != null)
                {

                    log["categoryIcon"] = category.Icon;
                }
                var profileId = recurringTransaction.ProfileId;
                // The profile name is written only for a positive id that still exists; otherwise
                // receivers use the default profile.
                if ((profileId != null && profileId > 0) && ProfileManager.Instance.hasProfile(recurringTransaction.ProfileId))
                {

                    log["profile"] = ProfileManager.Instance.getProfile(recurringTransaction.ProfileId).Name;
                }
                log["amount"] = recurringTransaction.Amount;
                if (recurringTransaction.Note != null)
                {

                    log["note"] = recurringTransaction.Note;
                }
            }
            else
            {

                log["type"] = transaction.Type;
                log["date"] = DateUtils.getDateStringForJSON(transaction.Date);
                log["categoryName"] = transaction.Category.Name;
                log["categoryType"] = transaction.Category.Type;
                if (transaction.Category.Icon != null)
                {

                    log["categoryIcon"] = transaction.Category.Icon;
                }
                var profileId = transaction.ProfileId;
                if ((profileId != null && profileId > 0) && ProfileManager.Instance.hasProfile(transaction.ProfileId))
                {

                    log["profile"] = ProfileManager.Instance.getProfile(transaction.ProfileId).Name;
                }
                log["amount"] = transaction.Amount;
                if (transaction.Note != null)
                {

                    log["note"] = transaction.Note;
                }
            }
            log["recurring"] = transaction.Recurring;
            log["reconciled"] = transaction.Reconciled;
            // Recurrence fields come from the template, loaded when it has not been loaded yet.
            if ((transaction.Recurring))
            {

                if (recurringTransaction == null)
                {

                    recurringTransaction = transaction.RecurringTransaction == null ? transaction.getRecurringTransaction() : transaction.RecurringTransaction;
                }
                log["recurringType"] = recurringTransaction.RecurringType;
                log["recurringPeriod"] = recurringTransaction.RecurringPeriod;
                if (recurringTransaction.EndDate != null)
                {

                    log["endDate"] = DateUtils.getDateStringForJSON(recurringTransaction.EndDate.Value);
                }
                // Receivers use the occurrence number to match deletes.
                log["occurrenceNumber"] = transaction.OccurrenceNumber;
            }
            String fileName = this.writeLog(log);
        }

        public static void logTransaction(SpendingTracker.Models.Transaction transaction, Dictionary<string, object> originalKeys, LogType action)
        {

            DropboxManager.Instance._logTransaction(transaction, originalKeys, action);
        }

        /// <summary>
        /// Returns the new log's name, or null when sync is off.
        /// </summary>
        private string _logCategory(Category category, Dictionary<string, object> originalKeys, LogType action)
        {

            if (!this.cloudEnabled())
            {

                return null;
            }
            Dictionary<string, object> log = new Dictionary<string, object>();
            log["entity"] = "Category";
            log["action"] = action;
            if (action == LogType.kLogUpdate)
            {

                log["originalType"] = originalKeys["type"];
                log["originalName"] = originalKeys["name"];
            }
            log["type"] = category.Type;
            log["name"] = category.Name;
            // The icon is always written, even when null; colour only when set.
            log["icon"] = category.Icon;
            if (category.Colour != null)
            {

                log["colour"] = category.Colour;
            }
            String fileName = this.writeLog(log);

            return fileName;
        }

        public static string logCategory(Category category, Dictionary<string, object> originalKeys, LogType action)
        {

            return DropboxManager.Instance._logCategory(category, originalKeys, action);
        }

        /// <summary>
        /// Updates also carry the original name, which receivers use to find the profile.
        /// </summary>
        private void _logProfile(Profile profile, Dictionary<string, object> originalKeys, LogType action)
        {

            if (!this.cloudEnabled())
            {

                return;
            }
            Dictionary<string, object> log = new Dictionary<string, object>();
            log["entity"] = "Profile";
            log["action"] = action;
            if (action == LogType.kLogUpdate)
            {

                log["originalName"] = originalKeys["name"];
            }
            // Receivers match the default profile by this flag rather than by name.
            log["isDefault"] = profile.IsDefault;
            log["name"] = profile.Name;
            if (profile.Colour != null)
            {

                log["colour"] = profile.Colour;
            }
            log["startingBalance"] = profile.StartingBalance;
            if (profile.StartingDate != null)
            {

                log["startingDate"] = DateUtils.getDateStringForJSON((DateTime)profile.StartingDate);
            }
            String fileName = this.writeLog(log);
        }

        public static void logProfile(Profile profile, Dictionary<string, object> originalKeys, LogType action)
        {

            DropboxManager.Instance._logProfile(profile, originalKeys, action);
        }

        /// <summary>
        /// Logs a strategy with all its budget settings.
        /// </summary>
        private void _logStrategy(Strategy strategy, Dictionary<string, object> originalKeys, LogType action)
        {

            if (!this.cloudEnabled())
            {

                return;
            }
            Dictionary<string, object> log = new Dictionary<string, object>();
            log["entity"] = "Strategy";
            log["action"] = action;
            // Profile fields are written only when the strategy belongs to a profile; otherwise
            // receivers apply it with isDefault false.
            if (strategy.ProfileId != null)
            {

                var profile = ProfileManager.Instance.getProfile(strategy.ProfileId);
                log["profileName"] = profile.Name;
                log["isDefault"] = profile.IsDefault;
            }
            log["budgetAmount"] = strategy.BudgetAmount;
            log["carryOver"] = strategy.BudgetCarryOver;
            log["budgetMode"] = strategy.BudgetMode;
            log["budgetIncludeIncome"] = strategy.BudgetIncludeIncome;
            log["bankAccountMode"] = strategy.BankAccountMode;
            log["carryPositiveOnly"] = strategy.CarryPositiveOnly;
            log["carryIncreasesIncome"] = strategy.CarryIncreasesIncome;
            log["carryForecast"] = strategy.CarryForecast;
            log["dateRangeFrequency"] = strategy.DateRangeFrequency;
            log["hideFutureTransactions"] = strategy.HideFutureTransactions;
            log["monthStartDay"] = strategy.MonthStartDay;
            log["weekStartDay"] = strategy.WeekStartDay;
            String fileName = this.writeLog(log);
        }

        public static void logStrategy(Strategy strategy, Dictionary<string, object> originalKeys, LogType action)
        {

            DropboxManager.Instance._logStrategy(strategy, originalKeys, action);
        }

        public void stop()
        {
            this.stop(false);
        }

        public void stop(bool disable)
        {

            stop(disable, false);
        }

        /// <summary>
        /// Asks the loops to stop. A plain stop ends both loops, while a disable ends only delta
        /// unless unlinked. When not disabling and sync is already off, the loops are marked
        /// cancelled at once.
        /// </summary>
        public void stop(bool disable, bool unlinked)
        {
            lock (locker)
            {
                this.stopDelta = true;
                // A disable keeps upload running unless the account was unlinked.
                if (!disable || unlinked)
                {

                    this.stopUpload = true;
                }
            }
            Utils.logDebug("Stop syncing");
            // With sync already off, hasStopped can report true without waiting for the loops, and
            // upload is marked too when it was never started.
            if (!disable && !this.cloudEnabled())
            {

                this.deltaCancelled = true;
                if (!this.uploadInitialised)
                {

                    this.uploadCancelled = true;
                }
            }
            // Wakes a delta loop blocked in its long-poll wait.
            if (this.deltaTaskCancellation != null)
            {

                this.deltaTaskCancellation.Cancel();
            }
        }

        /// <summary>
        /// True only when both loops have reported stopping.
        /// </summary>
        public bool hasStopped()
        {
            Utils.logDebug("deltaCancelled: " + this.deltaCancelled + ", uploadCancelled: " + this.uploadCancelled);

            return this.deltaCancelled && this.uploadCancelled;
        }

        public void start()
        {
            this.start(false);
        }

        /// <summary>
        /// Clears the stop requests and cancelled flags, and returns when sync is off. Otherwise,
        /// in the background, it runs any pending initial sync, and with initialise it starts the
        /// delta loop and, once per process, the upload loop.
        /// </summary>
        public void start(bool initialise)
        {

            Utils.logDebug("Start syncing");
            lock (locker)
            {

                this.stopDelta = false;
                this.stopUpload = false;
            }
            // Reset before the sync check, so a later stop is needed to mark the loops cancelled
            // again.
            this.deltaCancelled = false;
            this.uploadCancelled = false;
            if (!this.cloudEnabled())
            {

                return;
            }

            Task.Run(async () =>
            {

                // A cancelled initial sync clears its state, and the flag stays set for a later
                // start.
                if (Utils.optionEnabled("icloud_sync_existing"))
                {

                    bool cancelled = false;
                    try
                    {

                        await this.syncExisting();
                        Utils.setOptionValueForKey("icloud_sync_existing", false);
                    }
                    catch (OperationCanceledException ex)
                    {

                        Utils.logDebug(ex.Message);
                        cancelled = true;
                    }
                    catch (Exception ex)
                    {

                        Utils.logDebug(ex.Message);
                    }
                    if (cancelled)
                    {

                        this.syncExistingCancellation = null;
                        this.syncingExisting = false;

                        DropboxManager.dismissHUD();
                    }
                }
                // Without initialise, already running loops just resume, because their stop flags
                // were cleared above.
                if (initialise)
                {

                    this.startDelta();
                    if (!this.uploadInitialised)
                    {

                        this.startUpload();
                    }
                }
            });
        }

        private void cancelDelta()
        {
        }

        private void cancelUpload(bool applyCancellation = true)
        {
        }

        private void cancelSyncExisting()
        {
        }

        /// <summary>
        /// Lists changes under /Sync from the stored cursor, or all of /Sync recursively when there
        /// is none. A reset cursor is dropped and the full listing retried. It returns null when
        /// listing fails.
        /// </summary>
        private async Task<ListFolderResult> getChanges()
        {

            string cursor = (string)Utils.getOptionValueForKey("dropbox_delta", typeof(string)) ?? "";
            ListFolderResult result = null;
            try
            {

                // No cursor means a full recursive listing, which cacheChanges treats as a
                // rebuild.
                if (String.IsNullOrEmpty(cursor))
                {

                    result = await this.dropboxClient.Files.ListFolderAsync("/Sync", true, false, false, false, true, null, null, null, true);
                }
                else
                {

                    result = await this.dropboxClient.Files.ListFolderContinueAsync(cursor);
                }
            }
            catch (ApiException<ListFolderContinueError> ex)
            {

                Utils.logDebug(ex.ToString());
                // Only a reset error triggers the full relisting; other API errors leave the
                // result null.
                if (ex.ErrorResponse.IsReset)
                {

                    Utils.removeOptionValueForKey("dropbox_delta");
                    Utils.logDebug("Cursor has been reset");
                    try
                    {

                        result = await this.dropboxClient.Files.ListFolderAsync("/Sync", true, false, false, false, true, null, null, null, true);
                    }
                    catch (ApiException<ListFolderContinueError> ex2)
                    {

                        Utils.logDebug(ex2.ToString());
                    }
                    catch (Exception ex3)
                    {

                        Utils.logDebug(ex3.ToString());
                    }
                }
            }
            catch (Exception ex)
            {

                Utils.logDebug(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Counts occurrences of c. For example, "/Sync/ABC/5" holds 3 slashes, which marks a file
        /// directly inside a device folder.
        /// </summary>
        private int characterCount(string source, char c)
        {

            return source.Split(c).Length - 1;
        }

        /// <summary>
        /// Mirrors other devices' remote changes into the local Sync folder. It deletes folders and
        /// files removed remotely, downloads new or changed log files, and returns the device
        /// folders that received files. The new cursor is stored only after all of this succeeds.
        /// </summary>
        private async Task<List<string>> cacheChanges(ListFolderResult delta)
        {
            string cursor = (string)Utils.getOptionValueForKey("dropbox_delta", typeof(string)) ?? "";
            // The stored cursor is read before it is updated, so empty means this is a full
            // listing. Every other device's folder is then deleted and rebuilt from it.
            if (String.IsNullOrEmpty(cursor))
            {

                Utils.logDebug("Cursor has been reset");

                List<string> folders = new List<string>(Directory.EnumerateDirectories(this.SyncPath));
                this.cancelDelta();
                foreach (String folder in folders)
                {

                    // The folder name is the last path segment.
                    var folderName = folder.Substring(folder.LastIndexOf('/') + 1);
                    if (folderName == Utils.getUUID().ToString())
                    {

                        continue;
                    }
                    Utils.logDebug("Delete folder: " + folder);
                    Directory.Delete(folder, true);
                    this.cancelDelta();
                }
            }

            IList<Metadata> changes = delta.Entries;
            // This device's own entries are dropped, so the local copy of its own files is never
            // overwritten from the listing.
            changes = changes.Where(c => !(c.PathDisplay.Contains("/Sync/" + Utils.getUUID().ToString()))).ToList<Metadata>();
            Dictionary<string, string> changedDeviceFolders = new Dictionary<string, string>();
            List<string> folders_;
            var deletedChanges = changes.Where(c => c.IsDeleted == true).ToList<Metadata>();
            if (deletedChanges.Count > 0)
            {

                List<string> folders = new List<string>(Directory.EnumerateDirectories(this.SyncPath));
                this.cancelDelta();
                // Maps each local folder name to its full path.
                Dictionary<string, string> folderDic = folders.ToDictionary(f => { var folder = f.Substring(f.LastIndexOf('/') + 1); return folder; });
                foreach (Metadata deletedChange in deletedChanges)
                {

                    //recursive delete
                    if (deletedChange.PathDisplay == "/Sync")
                    {

                        // The whole remote Sync folder was deleted, so the local tree is recreated
                        // with an empty own folder and a fresh info "1:0".
                        Directory.Delete(this.SyncPath, true);
                        this.cancelDelta();
                        folderDic.Clear();
                        folders.Clear();
                        this.createFolder(this.SyncPath);
                        this.cancelDelta();
                        this.createFolder(this.DevicePath);
                        this.cancelDelta();
                        this.writeText(this.getOwnInfoPath(), this.getInfoString("1:0"));
                        this.cancelDelta();
                    }
                    else
                    {

                        // Drops "/Sync/" to get the folder name; for example, "/Sync/ABC" gives
                        // "ABC".
                        var path = deletedChange.PathDisplay.Substring(6);
                        if (folderDic.ContainsKey(path))
                        {

                            var folder = folderDic[path];
                            Utils.logDebug("Delete folder: " + folder);
                            Directory.Delete(folder, true);
                            this.cancelDelta();
                            folderDic.Remove(path);
                            folders.Remove(folder);
                            // The own folder, if removed, is recreated with a fresh info file so
                            // that logging can continue.
                            if (folder == this.DevicePath)
                            {

                                this.createFolder(this.DevicePath);
                                this.cancelDelta();
                                this.writeText(this.getOwnInfoPath(), this.getInfoString("1:0"));
                                this.cancelDelta();
                            }
                        }
                        else if (characterCount(deletedChange.PathDisplay, '/') == 3)
                        {
                            // Could be device info or log file delete
                            var length = deletedChange.PathDisplay.LastIndexOf('/') - 6;
                            // For "/Sync/ABC/info.txt", LastIndexOf('/') is 9, so the length is 3
                            // and the device folder is "ABC".
                            var deviceFolderName = deletedChange.PathDisplay.Substring(6, length);
                            if (folderDic.ContainsKey(deviceFolderName))
                            {
                                var filePath = this.getSyncFilePath(deviceFolderName, deletedChange.PathDisplay.Substring(deletedChange.PathDisplay.LastIndexOf('/') + 1));
                                if (this.fileExists(filePath))
                                {
                                    Utils.logDebug("Delete file: " + filePath);
                                    File.Delete(filePath);
                                }
                                this.cancelDelta();
                            }
                        }
                    }
                }
            }
            // Only live files exactly one level inside a device folder count as sync files.
            var syncFileChanges = changes.Where(c => !c.IsDeleted && c.IsFile && characterCount(c.PathDisplay, '/') == 3);
            folders_ = new List<string>();
            foreach (Metadata change in syncFileChanges)
            {

                var length = change.PathDisplay.LastIndexOf('/') - 6;
                var deviceFolderName = change.PathDisplay.Substring(6, length);
                // Folders are created first, so that the downloads below can write into them.
                if (!folders_.Contains(deviceFolderName))
                {

                    folders_.Add(deviceFolderName);
                }
                this.cancelDelta();
            }
            foreach (String folder in folders_)
            {

                this.createFolder(Path.Combine(this.SyncPath, folder));
                this.cancelDelta();
            }
            // Each file is downloaded again in full and overwrites the local copy.
            foreach (Metadata change in syncFileChanges)
            {

                Utils.logDebug("Download: " + change.PathDisplay.Substring(6));
                var length = change.PathDisplay.LastIndexOf('/') - 6;
                var deviceName = change.PathDisplay.Substring(6, length);
                changedDeviceFolders[deviceName] = deviceName;
                var response = await this.dropboxClient.Files.DownloadAsync(change.PathDisplay);
                var byteArray = await response.GetContentAsByteArrayAsync();
                this.writeBytes(this.getSyncFilePath(deviceName, change.Name), byteArray);
                this.cancelDelta();
            }
            // Reached only if every step above succeeded. A failed download leaves the old cursor,
            // so the same changes are listed again.
            Utils.setOptionValueForKey("dropbox_delta", delta.Cursor);
            Utils.logDebug("Set cursor: " + delta.Cursor);

            return changedDeviceFolders.Values.ToList<String>();
        }

        /// <summary>
        /// Background loop that applies other devices' logs. It applies them on first run when
        /// needed, then long-polls Dropbox and applies again after each reported change. Stop
        /// requests pause it, and it exits only when sync is off.
        /// </summary>
        public async void startDelta()
        {


            // A stop requested before start runs means the loop is not started.
            if (this.stopDelta)
            {
                return;
            }
            deltaCancellation = new CancellationTokenSource();
            await Task.Run(async () =>
            {

                Utils.logDebug("Start checking for updates");

                string cursor = (string)Utils.getOptionValueForKey("dropbox_delta", typeof(string)) ?? "";
                // sync_interrupted forces an apply on the first pass; after that only detected
                // changes or an empty cursor do.
                var apply = Utils.optionEnabled("sync_interrupted");

                bool error = false;
                while (true)
                {

                    bool doBreak = false;
                    bool stopping = false;

                    // While stopped but still enabled, the loop idles in 250 ms steps so that
                    // start can resume it.
                    lock (locker)
                    {
                        if (stopDelta)
                        {

                            deltaCancelled = true;
                            if (!this.cloudEnabled())
                            {
                                Utils.logDebug("Delta exited");

                                return;
                            }
                            stopping = true;
                        }
                    }
                    if (stopping)
                    {
                        await Task.Delay(TimeSpan.FromSeconds(0.25));
                        continue;
                    }

                    try
                    {

                        // After a failure the loop waits 5 seconds; the wait can be cancelled
                        // through deltaCancellation.
                        if (error)
                        {

                            error = false;
                            await Task.Delay(TimeSpan.FromSeconds(5), deltaCancellation.Token);
                        }
                        // An empty cursor also triggers an apply, which performs the full listing
                        // that creates a cursor.
                        if (apply || String.IsNullOrEmpty(cursor))
                        {

                            apply = false;
                            await this.applyLogs();
                        }
                        // Checked again after applying, because a stop can arrive while logs are
                        // being applied.
                        lock (locker)
                        {
                            if (stopDelta)
                            {

                                deltaCancelled = true;
                                if (!this.cloudEnabled())
                                {

                                    return;
                                }
                                continue;
                            }
                        }
                        cursor = (string)Utils.getOptionValueForKey("dropbox_delta", typeof(string)) ?? "";
                        // Waits up to 30 seconds for changes after the stored cursor.
                        var task = this.dropboxClient.Files.ListFolderLongpollAsync(cursor, 30);
                        deltaTaskCancellation = new CancellationTokenSource();
                        // Blocks this thread until the poll ends or stop cancels the token, which
                        // throws OperationCanceledException.
                        Task.WaitAny(new Task[] { task }, deltaTaskCancellation.Token);
                        deltaTaskCancellation = null;
                        var result = task.GetAwaiter().GetResult();
                        // Changes are applied at the start of the next pass, not here.
                        if (result.Changes)
                        {

                            Utils.logDebug("Changes detected");

                            apply = true;
                        }
                        // Waits for the number of seconds Dropbox asked for before polling again.
                        if (result.Backoff > 0)
                        {

                            Utils.logDebug("Delta backoff for " + result.Backoff + " seconds");

                            await Task.Delay(TimeSpan.FromSeconds((int)result.Backoff), deltaCancellation.Token);
                        }
                        Utils.logDebug("Checked for updates");
                    }
                    catch (OperationCanceledException ex)
                    {

                        Utils.logDebug("Delta task cancelled");
                        // Errors end the loop only when sync has been turned off; otherwise the
                        // next pass waits 5 seconds.
                        error = true;
                        doBreak = !cloudEnabled();
                    }
                    catch (AggregateException ex)
                    {

                        // Collects the inner exceptions, so a cancellation wrapped by the task is
                        // reported as a cancellation.
                        List<Exception> innerExceptions = ex.InnerExceptions != null && ex.InnerExceptions.Count > 0 ? new List<Exception>(ex.InnerExceptions) : (ex.InnerException == null ? new List<Exception>() : new List<Exception> { ex.InnerException });
                        var cancelled = innerExceptions.Where(e => e is OperationCanceledException).Count();
                        if (cancelled > 0)
                        {

                            Utils.logDebug("Delta task cancelled");
                        }
                        else
                        {

                            Utils.logDebug("Delta task aggregate exception: " + (innerExceptions.Count > 0 ? innerExceptions[0].Message : ex.Message));
                        }
                        error = true;
                        doBreak = !cloudEnabled();
                    }
                    catch (ApiException<ListFolderLongpollError> ex)
                    {

                        Utils.logDebug("Delta failed: " + ex.Message);

                        // A reset cursor is cleared, so the next pass applies from a full listing
                        // rather than waiting 5 seconds.
                        if (ex.ErrorResponse.IsReset)
                        {

                            cursor = null;
                            Utils.setOptionValueForKey("dropbox_delta", "");
                            Utils.logDebug("Reset cursor");
                        }
                        else
                        {

                            error = true;
                        }
                    }
                    catch (Exception ex)
                    {

                        Utils.logDebug("Delta failed: " + ex.Message);
                        error = true;
                        doBreak = !cloudEnabled();
                    }
                    if (doBreak)
                    {

                        break;
                    }
                }
                // Reached only through a break, which happens once sync is off.
                this.handleDeltaCancellation();
                if (stopDelta)
                {

                    this.deltaCancelled = true;
                }
                DropboxManager.dismissHUD();
            });
        }

        private void handleDeltaCancellation()
        {

            Utils.logDebug("Delta stopped");

            this.deltaCancellation = null;
        }

        /// <summary>
        /// One-slot semaphore used as an async mutex.
        /// </summary>
        private SemaphoreSlim createSyncingSemaphore()
        {

            this.syncingSemaphore = new SemaphoreSlim(1, 1);
            return this.syncingSemaphore;
        }

        private async Task getSyncingSemaphore()
        {

            await this.syncingSemaphore.WaitAsync();
        }

        /// <summary>
        /// A release without a matching wait throws SemaphoreFullException, which is logged instead
        /// of propagated.
        /// </summary>
        private void releaseSyncingSemaphore(bool drain = false)
        {

            try
            {

                this.syncingSemaphore.Release();
            }
            catch (SemaphoreFullException)
            {

                Utils.logDebug("Sync semaphor full exception");
            }
        }

        private SemaphoreSlim createUploadSemaphore()
        {

            this.uploadSemaphore = new SemaphoreSlim(1, 1);
            return this.uploadSemaphore;
        }

        private async Task getUploadSemaphore()
        {

            await this.uploadSemaphore.WaitAsync();
        }

        /// <summary>
        /// Same handling as the syncing semaphore, so an extra release is logged rather than
        /// thrown.
        /// </summary>
        private void releaseUploadSemaphore(bool drain = false)
        {

            try
            {

                this.uploadSemaphore.Release();
            }
            catch (SemaphoreFullException)
            {

                Utils.logDebug("Upload semaphor full exception");
            }
        }

        /// <summary>
        /// Starting a batch makes writeLog queue logs instead of starting a task per log.
        /// </summary>
        public void startBatchAddLogs()
        {

            this.batchAddlogs = new List<List<string>>();
        }

        private void queueBatchAddLog(string logData, string logName)
        {

            if (this.batchAddlogs != null)
            {

                this.batchAddlogs.Add(new List<string>() { logData, logName });
            }
        }

        /// <summary>
        /// Hands the queued logs to a single background task and leaves batch mode. Logs are
        /// appended in the order they were written.
        /// </summary>
        public void endBatchAddLogs()
        {

            if (this.batchAddlogs != null)
            {

                this.addLogsInBackground(this.batchAddlogs);
            }
            this.batchAddlogs = null;
        }

        /// <summary>
        /// Appends all the given logs under the upload semaphore in one task. A failure skips the
        /// rest of the batch, and the error is only logged.
        /// </summary>
        private void addLogsInBackground(List<List<string>> logs)
        {

            if (logs == null || logs.Count == 0)
            {

                return;
            }
            Task.Run(async () =>
            {

                Utils.logDebug("Add logs in background");
                await getUploadSemaphore();
                try
                {

                    // Pulls this device's remote files into the local folder before appending,
                    // when the flag is set.
                    if (Utils.optionEnabled("download_own_logs"))
                    {

                        await this.downloadOwnLogs();
                    }
                    foreach (List<string> log in logs)
                    {

                        this.addLog(log[0], log[1]);
                    }
                }
                catch (Exception ex)
                {

                    Utils.logDebug("Add log failed: " + ex.Message);
                }
                finally
                {

                    this.releaseUploadSemaphore();
                }
            });
        }

        /// <summary>
        /// Appends one log on the thread pool under the upload semaphore; errors are only logged.
        /// </summary>
        public void addLogInBackground(string logString, string logName)
        {

            Task.Run(async () =>
            {

                Utils.logDebug("Add log in background");
                await getUploadSemaphore();
                try
                {

                    if (Utils.optionEnabled("download_own_logs"))
                    {

                        await this.downloadOwnLogs();
                    }
                    this.addLog(logString, logName);
                }
                catch (Exception ex)
                {

                    Utils.logDebug("Add log failed: " + ex.Message);
                }
                finally
                {

                    this.releaseUploadSemaphore();
                }
            });
        }

        /// <summary>
        /// Background loop that mirrors this device's folder to Dropbox. Whenever upload_cache is
        /// set and there is internet, it uploads changed files, deletes remote files missing
        /// locally, and uploads info.txt last. It idles while stopped and exits once the client is
        /// gone.
        /// </summary>
        public async void startUpload()
        {
            // Set before the stop check, so callers never start a second loop.
            this.uploadInitialised = true;
            if (this.stopUpload)
            {
                return;
            }
            this.uploadCancellation = new CancellationTokenSource();
            await Task.Run(async () =>
            {

                Utils.logDebug("Start uploading cache");

                bool error = false;
                bool doBreak = false;
                while (true)
                {

                    bool cancelled = false;
                    // A stopped loop exits when the client has been reset, and otherwise idles in
                    // 250 ms steps.
                    lock (locker)
                    {
                        if (stopUpload)
                        {

                            uploadCancelled = true;
                            if (!this.isClientInitialised())
                            {

                                this.handleUploadCancellation();

                                return;
                            }
                            cancelled = true;
                        }
                    }
                    if (cancelled)
                    {
                        await Task.Delay(TimeSpan.FromSeconds(0.25));
                        continue;
                    }
                    // Nothing pending, so the loop waits 100 ms; the semaphore pass below then
                    // finds no work.
                    if (!Utils.optionEnabled("upload_cache"))
                    {
                        try
                        {

                            await Task.Delay(TimeSpan.FromSeconds(0.1), uploadCancellation.Token);
                        }
                        catch (OperationCanceledException ex)
                        {
                            if (!this.isClientInitialised())
                            {

                                this.handleUploadCancellation();
                                if (this.stopUpload)
                                {
                                    this.uploadCancelled = true;
                                }

                                return;
                            }
                            continue;
                        }
                    }
                    // Taken for the whole pass, so addLog and removeOwnLogs cannot change files
                    // during an upload.
                    await this.getUploadSemaphore();
                    try
                    {
                        // After a failed pass the loop waits 5 seconds; the wait can be cancelled.
                        if (error)
                        {

                            error = false;
                            await Task.Delay(TimeSpan.FromSeconds(5), uploadCancellation.Token);
                        }
                        if (Utils.optionEnabled("upload_cache") && Utils.hasInternet())
                        {

                            // Cleared before uploading, and restored in finally if this pass
                            // fails.
                            Utils.setOptionValueForKey("upload_cache", false);
                            this.uploadingCache = true;
                            Utils.logDebug("Get Dropbox sync files");
                            IList<Metadata> surplusFiles = new System.Collections.Generic.List<Metadata>();
                            try
                            {

                                // Reads the remote folder's status and its direct entries. A
                                // remote folder reported as deleted leaves nothing counted as
                                // surplus.
                                var sync = await this.dropboxClient.Files.GetMetadataAsync("/Sync/" + Utils.getUUID().ToString(), false, true, false);
                                var result = await this.dropboxClient.Files.ListFolderAsync("/Sync/" + Utils.getUUID().ToString(), false, false, false, false, true, null, null, null, true);
                                surplusFiles = result.Entries;
                                if (sync.IsDeleted)
                                {

                                    surplusFiles = new System.Collections.Generic.List<Metadata>();
                                }
                            }
                            catch (DropboxException ex)
                            {
                            }
                            // If the remote lookup failed, surplusFiles is empty, so every local
                            // log file is uploaded and nothing is deleted.
                            var uploadFiles = new System.Collections.Generic.List<string>();
                            // Each local file found remotely is taken off the surplus list, so
                            // only remote files missing locally remain to be deleted.
                            foreach (string fileName in Directory.EnumerateFiles(this.DevicePath))
                            {

                                String name = fileName.Substring(this.DevicePath.Length + 1);
                                var surplus = surplusFiles.Where(m => m.Name == name).FirstOrDefault();
                                if (surplus != null)
                                {

                                    surplusFiles.Remove(surplus);
                                }
                                // info.txt is uploaded separately at the end, after the log files
                                // it points into.
                                if (name == "info.txt")
                                {

                                    continue;
                                }
                                // A file whose size matches the remote copy is not uploaded again.
                                // For example, a local file of 1,234 bytes against a remote
                                // 1,234-byte file is skipped.
                                if (surplus != null)
                                {

                                    var fileSize = this.getFileSize(fileName);
                                    if (fileSize == (long)surplus.AsFile.Size)
                                    {

                                        continue;
                                    }
                                }
                                uploadFiles.Add(fileName);
                            }
                            var applyCancellation = true;
                            if (uploadFiles.Count == 1 && surplusFiles.Count == 0)
                            {

                                applyCancellation = false;
                            }
                            foreach (string path in uploadFiles)
                            {
                                String fileName = path.Substring(this.DevicePath.Length + 1);

                                Utils.logDebug("Upload file: /Sync/" + Utils.getUUID().ToString() + "/" + fileName);
                                using (var stream = this.openFile(path))
                                {
                                    await this.dropboxClient.Files.UploadAsync("/Sync/" + Utils.getUUID().ToString() + "/" + fileName, WriteMode.Overwrite.Instance, false, null, true, null, false, null, stream);
                                }
                                this.cancelUpload(applyCancellation);
                            }
                            // Remote files missing locally are deleted in name order.
                            surplusFiles = surplusFiles.OrderBy(t => t.Name).ToList();
                            foreach (Metadata surplusFile in surplusFiles)
                            {

                                Utils.logDebug("Delete file: " + surplusFile.Name);
                                await dropboxClient.Files.DeleteV2Async(surplusFile.PathDisplay);
                                this.cancelUpload();
                            }
                            // Uploaded last, so a reader never sees a position ahead of the files
                            // that hold it.
                            if (this.fileExists(this.getOwnInfoPath()))
                            {

                                Utils.logDebug("Upload info file");
                                using (var stream = this.openFile(this.getOwnInfoPath()))
                                {

                                    await this.dropboxClient.Files.UploadAsync("/Sync/" + Utils.getUUID().ToString() + "/info.txt", WriteMode.Overwrite.Instance, false, null, true, null, false, null, stream);
                                }
                            }
                            // Reached only if every upload and delete succeeded.
                            this.uploadingCache = false;
                            Utils.logDebug("Uploaded cache");
                        }
                    }
                    catch (OperationCanceledException ex)
                    {
                        Utils.logDebug("Upload task cancelled");
                        error = true;
                        doBreak = !this.isClientInitialised();
                    }
                    catch (AggregateException ex)
                    {

                        List<Exception> innerExceptions = ex.InnerExceptions != null && ex.InnerExceptions.Count > 0 ? new List<Exception>(ex.InnerExceptions) : (ex.InnerException == null ? new List<Exception>() : new List<Exception> { ex.InnerException });
                        var cancelledCount = innerExceptions.Where(e => e is OperationCanceledException).Count();
                        if (cancelledCount > 0)
                        {

                            Utils.logDebug("Upload task aggregate cancelled");
                        }
                        else
                        {

                            Utils.logDebug("Upload task aggregate exception: " + (innerExceptions.Count > 0 ? innerExceptions[0].Message : ex.Message));
                        }
                        error = true;
                        doBreak = !this.isClientInitialised();
                    }
                    catch (Exception ex)
                    {

                        Utils.logDebug("Upload failed: " + ex.Message);
                        error = true;
                        doBreak = !this.isClientInitialised();
                    }
                    finally
                    {

                        // Released before upload_cache is restored after a failure, so the next
                        // pass retries.
                        this.releaseUploadSemaphore();
                        if (this.uploadingCache)
                        {

                            Utils.setOptionValueForKey("upload_cache", true);
                        }
                    }
                    // Short pause between passes; cancelling the token ends the loop if the client
                    // is gone.
                    try
                    {

                        await Task.Delay(TimeSpan.FromSeconds(0.1), uploadCancellation.Token);
                    }
                    catch (OperationCanceledException ex)
                    {

                        Utils.logDebug("Upload task cancelled");
                        error = true;
                        doBreak = !this.isClientInitialised();
                    }
                    if (doBreak)
                    {

                        break;
                    }
                }
                this.handleUploadCancellation();
                if (this.stopUpload)
                {

                    this.uploadCancelled = true;
                }
            });
        }

        /// <summary>
        /// Marks the loop as ended by dropping its token source.
        /// </summary>
        private void handleUploadCancellation()
        {

            Utils.logDebug("Upload stopped");

            this.uploadCancellation = null;
        }
    }
}
