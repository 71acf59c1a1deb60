using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading.Tasks;
using com.dropbox.core.android;
using Dropbox.Api;
using Dropbox.Api.Files;
using GalaSoft.MvvmLight.Ioc;
using Plugin.InAppBilling;
using SpendingTracker;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using Xunit;

namespace Enterprise.Tests.SpendingTracker
{
    /// <summary>
    /// Dropbox link, backups, auto backup and sync through BackupsViewModel, BackupService and DropboxManager as the
    /// screens and the app call them, on a Dropbox store in a folder of the test's own (DROPBOX_STORE).
    /// </summary>
    [Collection(TestApp.Collection)]
    public class DropboxTests : IDisposable
    {
        readonly string store = Path.Combine(Path.GetTempPath(), "spendingtracker-tests", "dropbox-" + Guid.NewGuid().ToString("N"));
        readonly TestApp app;
        readonly AnsweringAlerts alerts = new AnsweringAlerts();

        public DropboxTests()
        {
            Environment.SetEnvironmentVariable("DROPBOX_STORE", store);
            app = TestApp.Start();
        }

        public void Dispose()
        {
            app.Dispose();
            // a long-poll of a stopped device may still be reading the store (until it sees the store is gone)
            for (int attempt = 0; Directory.Exists(store); attempt++)
            {
                try
                {
                    Directory.Delete(store, true);
                }
                catch (IOException) when (attempt < 10)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        /// <summary>Polls until the condition holds (the app's Dropbox work runs in the background).</summary>
        internal static async Task until(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                await Task.Delay(50);
            }
        }

        /// <summary>The Backups screen's view model, linked as the Link button and the screen's resume do it.</summary>
        async Task<BackupsViewModel> linked()
        {
            BackupsViewModel vm = new BackupsViewModel(ViewModelLocator.NavService, alerts, ViewModelLocator.AppService);
            Auth.startOAuth2Authentication(null, "YOUR_DROPBOX_APP_KEY");
            Assert.True(await vm.initialise());
            return vm;
        }

        static string storeFile(string store, string path)
        {
            return Path.Combine(store, path.TrimStart('/'));
        }

        [Fact]
        public async Task RestoreOfAMissingBackupIsRefused_AndAFailedBackupIsReported()
        {
            BackupsViewModel vm = await linked();
            Assert.True(await vm.createBackup("old"));
            await vm.refreshBackups();
            Metadata backup = vm.Backups.Single();
            File.Delete(storeFile(store, backup.PathDisplay));

            vm.SelectionCommand.Execute(new List<object> { backup });
            alerts.Answer = "Restore";
            vm.RestoreCommand.Execute(null);
            await until(() => alerts.Shown.Any(m => m.StartsWith("Backup file cannot be found")));
            Assert.False(File.Exists(SpendingTrackerApp.DBBackupPath));

            await Utils.removeDropboxToken();  // the link is gone while the screen is open
            vm.CreateCommand.Execute(null);
            await until(() => alerts.Shown.Contains("The backup could not be created. Please check your internet connection and try again."));
        }

        static void runBackupWorker()
        {
            new BackupService(Android.App.Application.Context, null).DoWork();
        }

        [Fact]
        public async Task AutoBackupKeepsItsFrequencyAndReportsAMissingLink()
        {
            await linked();
            Utils.setOptionValueForKey("auto_backup_pref", true);
            Utils.setOptionValueForKey("auto_backup_freq", 0); // every day
            Utils.setOptionValueForKey("auto_backup_history", 5);
            string folder = storeFile(store, "/Backups/Android/Auto-" + Utils.getDeviceName());

            runBackupWorker();
            await Task.Delay(1100);
            runBackupWorker();
            Assert.Single(Directory.GetFiles(folder));

            await Utils.removeDropboxToken();
            Utils.removeOptionValueForKey("last_auto_backup");
            runBackupWorker();
            Assert.Equal("missing_token", Utils.getOptionValueForKey("auto_backup_fail_warning"));
        }

        [Fact]
        public async Task TwoDevicesSeeEachOthersChanges_AlsoAfterAResetCursor()
        {
            using Device a = new Device();
            using Device b = new Device();
            await a.TurnOnSync();
            a.App.add("Lunch", 12.5);
            await until(() => Directory.Exists(storeFile(store, "/Sync")));
            await b.TurnOnSync();

            await until(() => b.Transactions.SequenceEqual(new[] { "Lunch=12.5" }));
            b.App.add("Taxi", 30);
            await until(() => a.Transactions.SequenceEqual(new[] { "Lunch=12.5", "Taxi=30" }));
            a.App.edit("Lunch", 15);
            await until(() => b.Transactions.SequenceEqual(new[] { "Lunch=15", "Taxi=30" }));
            b.App.delete("Lunch");
            await until(() => a.Transactions.SequenceEqual(new[] { "Taxi=30" }));

            // a reset cursor lists the store again without applying its logs twice
            LocalStore.ResetCursors();
            a.App.add("Bus", 2);
            await until(() => b.Transactions.SequenceEqual(new[] { "Bus=2", "Taxi=30" }));
            b.App.add("Tram", 3);
            await until(() => a.Transactions.SequenceEqual(new[] { "Bus=2", "Taxi=30", "Tram=3" }));
            await Task.Delay(1000);
            Assert.Equal(new[] { "Bus=2", "Taxi=30", "Tram=3" }, b.Transactions);
        }
    }

    /// <summary>The user at the dialogs: keeps each message shown and answers a query with the action named Answer.</summary>
    class AnsweringAlerts : IAlertService
    {
        public string Answer;
        public List<string> Shown = new List<string>();

        public void showAsync(string desc, AlertType type) => showAsync(desc, type, 0, new AlertAction[0]);
        public void showAsync(string desc, AlertType type, uint defaultCommandIndex, bool goBack, params AlertAction[] commands) => showAsync(desc, type, defaultCommandIndex, commands);
        public void showAsync(string desc, AlertType type, uint defaultCommandIndex, Action cancelAction, params AlertAction[] commands) => showAsync(desc, type, defaultCommandIndex, commands);
        public void showAsync(string desc, AlertType type, uint defaultCommandIndex, bool cancelable, bool goBack, params AlertAction[] commands) => showAsync(desc, type, defaultCommandIndex, commands);

        public void showAsync(string desc, AlertType type, uint defaultCommandIndex, params AlertAction[] commands)
        {
            lock (Shown)
            {
                Shown.Add(desc);
            }
            commands.FirstOrDefault(c => c.name == Answer)?.action();
        }
    }

    /// <summary>
    /// A phone of the sync tests: Spending Tracker started in a load context of its own, so that its statics (database,
    /// preferences, managers, DropboxManager, main looper) are its own as on a device; the Dropbox store is the shared one.
    /// </summary>
    sealed class Device : IDisposable
    {
        static readonly string[] shared = { "System.", "SQLitePCLRaw", "Newtonsoft", "xunit", "Microsoft.VisualStudio", "Microsoft.TestPlatform", "testhost" };

        class Context : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return File.Exists(path) && !shared.Any(s => name.Name.StartsWith(s)) ? LoadFromAssemblyPath(path) : null;
            }
        }

        public readonly dynamic App;

        public Device()
        {
            Assembly tests = new Context().LoadFromAssemblyPath(typeof(Device).Assembly.Location);
            App = Activator.CreateInstance(tests.GetType(typeof(DeviceApp).FullName));
        }

        public string[] Transactions => App.transactions();

        public Task TurnOnSync() => App.turnOnSync();

        public void Dispose() => App.stop().Wait();
    }

    /// <summary>The app on one device (made in the device's load context): bought, linked and synced as the screens do it.</summary>
    public sealed class DeviceApp
    {
        readonly TestApp app = TestApp.Start();

        /// <summary>Pro (the purchase through the billing stand-in), link, then Settings → Dropbox Sync → Start Syncing.</summary>
        public async Task turnOnSync()
        {
            Assert.False(Utils.optionEnabled(ManagerFactory.PRO_UPGRADE));
            UnpaidStore.NextPurchase = id => new InAppBillingPurchase { ProductId = id, State = PurchaseState.Purchased, IsAcknowledged = false, TransactionIdentifier = "GPA." + id };
            ManagerFactory.IAPManager.initiatePurchase();
            await DropboxTests.until(() => Utils.optionEnabled(ManagerFactory.PRO_UPGRADE));

            Auth.startOAuth2Authentication(null, "YOUR_DROPBOX_APP_KEY");
            Assert.True(await new BackupsViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService).initialise());

            // the device's files folder is its home (the sync cache goes there)
            string home = Path.Combine(JavaSide.AppData.Directory, "files");
            Directory.CreateDirectory(home);
            string userHome = Environment.GetEnvironmentVariable("HOME");
            Environment.SetEnvironmentVariable("HOME", home);
            try
            {
                Utils.setOptionValueForKey("icloud_sync_pref", true);
                await DropboxManager.enableCloud(false);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", userHome);
            }
        }

        public async Task stop()
        {
            await DropboxManager.disableCloud(false, true);
            app.Dispose();
        }

        public string[] transactions()
        {
            return STDatabase.GetItems<Transaction>().Select(t => t.Note + "=" + t.Amount).OrderBy(t => t).ToArray();
        }

        static async Task<TransactionViewModel> find(string note)
        {
            return (await SimpleIoc.Default.GetInstance<TransactionsViewModel>().getTransactions()).Single(t => t.Note == note);
        }

        public void add(string note, double amount)
        {
            TransactionViewModel vm = TransactionManager.Instance.newExpenseTransaction(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);
            vm.Amount = amount;
            vm.Date = StrategyManager.Instance.StartDate;
            vm.Note = note;
            vm.Category = CategoryManager.Instance.CategoriesViewModelDictionary.Values.Single(c => c.Name == "Clothes");
            vm.SaveCommand.Execute(false);
        }

        public void edit(string note, double amount)
        {
            TransactionViewModel vm = find(note).Result;
            vm.Amount = amount;
            vm.SaveCommand.Execute(false);
        }

        public void delete(string note)
        {
            TransactionViewModel vm = find(note).Result;
            vm.deleteTransaction(vm, TransactionManager.EditMode.DeleteSingle);
        }
    }
}
