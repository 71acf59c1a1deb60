using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Android.Runtime;
using SpendingTracker;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using SpendingTracker.Views;
using Xunit;

namespace Enterprise.Tests.SpendingTracker
{
    /// <summary>
    /// Starts Spending Tracker's model on a new database file and preferences folder, the way the app initialises it.
    /// </summary>
    public sealed class TestApp : IDisposable
    {
        public const string Collection = "SpendingTracker";

        static SpendingTrackerApp app;

        readonly string folder;

        TestApp(string folder)
        {
            this.folder = folder;
        }

        public static TestApp Start()
        {
            string folder = Path.Combine(Path.GetTempPath(), "spendingtracker-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            JavaSide.AppData.Directory = folder;
            SpendingTrackerApp.DBPath = Path.Combine(folder, "SpendingTracker.sqlite");
            SpendingTrackerApp.DBBackupPath = Path.Combine(folder, "SpendingTrackerBackup.sqlite");
            app ??= new SpendingTrackerApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            SpendingTrackerApp.Instance = app;
            Android.App.Application.Context = app;
            SpendingTrackerApp.currencyInfo = CultureInfo.InvariantCulture.NumberFormat;

            _ = ViewModelLocator.Instance;
            STDatabase.loadDatabase();
            ProfileManager.Instance.initialiseProfiles();
            Utils.setOptionValueForKey("active_profile", "Personal");
            Utils.setOptionValueForKey("range_offset", 0);
            Utils.setOptionValueForKey("range_frequency", (int)StrategyManager.Instance.getDateRangeFrequency());
            app.refreshModel(true, null);
            return new TestApp(folder);
        }

        /// <summary>
        /// A new app process, run as Phone.Start's beforeLaunch (the preferences are then the new data folder's): the
        /// nag manager's first-run defaults go into them, and no nag or hint of an earlier app of this test process is up.
        /// </summary>
        public static void NewProcess()
        {
            typeof(NagManager).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes).Invoke(NagManager.Instance, null);
            NagManager.Instance.Nagging = NagManager.Instance.ConsentPending = false;
            typeof(HintHandler).GetField("hintShowing", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(HintHandler.Instance, false);
            typeof(HintHandler).GetField("hint", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(HintHandler.Instance, null);
        }

        public void Dispose()
        {
            STDatabase.unloadDatabase();
            try
            {
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [CollectionDefinition(TestApp.Collection, DisableParallelization = true)]
    public class SpendingTrackerCollection
    {
    }
}
