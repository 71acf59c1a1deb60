/*
 * Android application entry point that starts crash reporting, loads or rebuilds the SQLite
 * database, sets default preferences and view models, and tracks whether the app is in the
 * foreground. OnCreate runs initialiseApp on a background task, which sets Initialised and sends
 * AppInitialised. The process lifecycle observer then calls applicationEnteredForeground and
 * applicationEnteredBackground. Foreground entry starts cloud sync and may refresh the model when
 * the stored last-used date falls in an earlier time period. Background entry schedules reminder
 * alarms and a backup, and saves that last-used date. The static fields Instance, context,
 * currencyInfo and dataChanged are shared with the rest of the app through this class.
 */
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Ads;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using System.Threading.Tasks;

using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SpendingTracker.ViewModels;
using Application = Android.App.Application;
using Console = System.Console;
using Debug = System.Diagnostics.Debug;
using SpendingTracker.Utilities;
using SpendingTracker.Services;
using SpendingTracker.Widget;
using TaskStackBuilder = AndroidX.Core.App.TaskStackBuilder;
using AndroidX.AppCompat.App;
using System.Security.Cryptography;

namespace SpendingTracker {
    /// <summary>
    /// Registered as the process Application and added as an observer of the process lifecycle, so
    /// its OnStart/OnStop-exported methods follow the whole app rather than a single activity.
    /// </summary>
    [Application(Theme = "@style/Theme.Telririx", Icon = "@mipmap/launcher_icon", Label = "Spending Tracker")]
    public class SpendingTrackerApp : Application, ILifecycleObserver {
        /// <summary>
        /// Assigned in OnCreate; other code and the lifecycle handlers reach the running app
        /// through this.
        /// </summary>
        public static SpendingTrackerApp Instance;
        /// <summary>
        /// Holds ApplicationContext from OnCreate so static helpers can get a context without an
        /// activity.
        /// </summary>
        static Context context;
        public bool Initialised { get; set; }
        /// <summary>
        /// Set true once a foreground pass has finished its refresh, and reset to false when the
        /// app goes to the background.
        /// </summary>
        public bool ModelUpToDate { get; set; }
        public Android.App.Activity CurrentActivity { get; set; }
        /// <summary>
        /// Culture number format used for currency, replaced in initialiseApp by a clone carrying
        /// the user's symbol when currency_pref is not "Default".
        /// </summary>
        public static NumberFormatInfo currencyInfo;
        public static string DBName = "SpendingTracker.sqlite";
        /// <summary>
        /// The live database file in the app's personal folder; initialiseApp checks whether it
        /// exists to choose between seeding and loading.
        /// </summary>
        public static string DBPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), DBName);
        
        public static string DBBackupName = "SpendingTrackerBackup.sqlite";
        /// <summary>
        /// Preferred source for seedDatabase: if this file exists it is copied over DBPath instead
        /// of the bundled raw resource.
        /// </summary>
        public static string DBBackupPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), DBBackupName);
        public static Bitmap blackboardBackground;
        /// <summary>
        /// Set by setDataChanged and read and cleared in applicationEnteredBackground to decide
        /// whether an automatic backup is scheduled.
        /// </summary>
        public static bool dataChanged = false;
        /// <summary>
        /// Guards the flag checks and the first_time read/remove in applicationEnteredForeground,
        /// which can be entered from both the lifecycle callback and the end of initialiseApp on
        /// another thread.
        /// </summary>
        private object mutex = new object();
        /// <summary>
        /// Option group under which logDebugStore writes its timestamped entries.
        /// </summary>
        static readonly string debugStore = "debugXXX" ;
        /// <summary>
        /// Device identifiers handed to the Mobile Ads RequestConfiguration in initialiseApp.
        /// </summary>
        static IList<string> adTestDevices = new List<string>() {
            "D1D721DE2414E0D2AB257E97F9697D15",
            "CFB696D449DF41DF6F941F9740C1933D",

            "BC4451CA14D30DFAA51CA65D9C06D61C",

            "9F6635F3872343F550780928F3158AC7",

            "71F555D19773EA32D037A5046C3B37CC",
            "A27D3DCD3D210B8157ACBE93948F583D", // phone

            "BDE9736D08F3998C8C448AACA1D03C37",
            "DDD4E855D34795175426C0E45DBB7469",
            "CF1552E6C436A46AA3965A1314BC68B9",
            "4E6B0AF7C2DB7C498E5526917529B058",
            "195F8DDD12587E2D6AF940594AA11DB8",
            "82806297F3E1416B15CDCD6B1F969BDA",
            "057F7C5A73B44C5523F71E4FBCC2DA63",

            "F04654C802735C860A9AED037D735CDC" // huawei
        };
        /// <summary>
        /// Becomes true on the first lifecycle OnStart; until then the call from initialiseApp is
        /// ignored, so foreground work waits for a real foreground event.
        /// </summary>
        bool appStarted = false;

        /// <summary>
        /// Runs before OnCreate. When crash reporting is enabled it starts AppCenter Crashes and
        /// hooks unobserved task exceptions, reporting them unless isNetworkError classifies them
        /// as connectivity failures.
        /// </summary>
        public SpendingTrackerApp(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer) {
            Utils.logDebug("App Constructor");

            if (Utils.crashReportingEnabled()) {
                AppCenter.Start("<appcenter-app-secret>", typeof(Crashes));

                // Unobserved exceptions come from faulted tasks whose exception was never awaited
                // or read; they reach here when the task is finalised, so timing is not tied to
                // the failing call.
                TaskScheduler.UnobservedTaskException += (sender, args) => {
                    var aggregateException = args.Exception;
                    if (isNetworkError(aggregateException)) {
                        return; // Do not log to AppCenter
                    }
                    if (Utils.crashReportingEnabled()) {
                        Crashes.TrackError(aggregateException);
                    }
                };
            }
        }

        /// <summary>
        /// Walks the exception graph depth-first and returns true if any node's message contains
        /// one of the known network failure texts. Example: an AggregateException wrapping an
        /// HttpRequestException whose inner message has "Connection refused" returns true via the
        /// inner loop and then the InnerException step.
        /// </summary>
        private bool isNetworkError(Exception exc, HashSet<Exception> visited = null) {
            if (visited == null) {
                visited = new HashSet<Exception>();
            }

            // The visited set makes a cycle in InnerException links end the walk with false
            // instead of recursing forever.
            if (!visited.Add(exc)) {
                return false; // loop detected
            }

            if (exc.Message.Contains("net_io_readfailure") ||
                  exc.Message.Contains("net_http_client_execution_error") ||
                  exc.Message.Contains("net_http_request_timedout") ||
                  exc.Message.Contains("net_http_ssl_connection_failed") ||
                  exc.Message.Contains("Software caused connection abort") ||
                  exc.Message.Contains("Connection refused") ||
                  exc.Message.Contains("hostname nor servname provided")) {
                return true;
            }

            // An AggregateException can hold several inner exceptions; each is checked with the
            // shared visited set, and the first match wins.
            if (exc is AggregateException aggregateException) {
                foreach (var innerEx in aggregateException.InnerExceptions) {
                    if (isNetworkError(innerEx, visited)) {
                        return true;
                    }
                }
            }

            // Only the single InnerException chain is followed here; for an AggregateException
            // this is the first inner exception, which the loop above has already visited, so it
            // returns false at once.
            if (exc.InnerException != null) {
                return isNetworkError(exc.InnerException, visited);
            }
            return false;
        }

        /// <summary>
        /// Logs the exception text for an unhandled-exception event.
        /// </summary>
        void MyApp_UnhandledExceptionHandler(object sender, RaiseThrowableEventArgs e) {
            Utils.logDebug(e.Exception.ToString());
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the static instance and context first because setTheme and the later helpers depend
        /// on them, then starts initialisation off the UI thread so the slow database and view
        /// model setup does not block launch.
        /// </summary>
        public override void OnCreate() {
            base.OnCreate();

            Instance = this;
            context = ApplicationContext;

            setTheme();

            Utils.logDebug("App OnCreate");
            // Writes today's ticks on every process start; applicationEnteredForeground reads and
            // removes this key, so a non-zero value there means the first foreground entry since
            // the process was created.
            Utils.setOptionValueForKey("first_time", DateTime.Today.Ticks);
            Utils.setOptionValueForKey("is_request_in_eea_or_unknown", false);

            // Registering here makes applicationEnteredForeground/applicationEnteredBackground
            // fire for the app-wide OnStart/OnStop events.
            ProcessLifecycleOwner.Get().Lifecycle.AddObserver(this);

            // Initialisation is skipped when StartupManager reports it already started; exceptions
            // from the background task go to crash reporting rather than crashing the process.
            if (!StartupManager.Instance.isStarted()) {
                Task.Run(() => {
                    try {
                        initialiseApp();
                    }
                    catch (System.Exception e) {
                        if (Utils.crashReportingEnabled()) {
                            Crashes.TrackError(e);
                        }
                    }
                });
            }
        }

        public static Context getAppContext() {
            return context;
        }

        /// <summary>
        /// Decodes the drawable once and caches it in the static field; later calls return the same
        /// Bitmap.
        /// </summary>
        public Android.Graphics.Bitmap getBlackboardBackground() {
            if (blackboardBackground == null) {
                blackboardBackground = BitmapFactory.DecodeResource(Resources, Resource.Drawable.blackboard_3);
            }
            return blackboardBackground;
        }

        /// <summary>
        /// Stores a debug entry under the given key, prefixed with thread kind, process id and a
        /// millisecond timestamp. With no value the header alone is stored, and nothing is written
        /// below Android N.
        /// </summary>
        public static void logDebugStore(string key, string value = null) {
            string header = (Utils.isUIThread() ? "UI" : "NonUI") + ": " + Android.OS.Process.MyPid() + " " + DateTime.Now.ToString("dd/MM HH:mm:ss:fff");
            if (value == null) {
                value = header;
            }
            else {
                value = header + ": " + value;
            }
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.N) { // android nougat
                Utils.setOptionValueForKey(debugStore, key, value);
            }
        }

        /// <summary>
        /// Must complete before Initialised is true; applicationEnteredForeground returns early
        /// until then. Order matters: the database is loaded and profiles initialised before
        /// preferences are defaulted, and view models are created before AppInitialised is sent.
        /// </summary>
        public void initialiseApp() {
            var startTime = System.DateTime.Now;
            var viewModelLocator = ViewModelLocator.Instance;
            // With no database file, one is copied from the backup or bundled resource before
            // loading.
            if (!File.Exists(DBPath)) {
                seedDatabase();
                STDatabase.loadDatabase();
                ProfileManager.Instance.initialiseProfiles();
            }
            else {
                // loadDatabase returns true when the file is unusable; the file is then reseeded
                // and loaded again before profiles are initialised.
                bool brokenDB = STDatabase.loadDatabase();
                if (brokenDB) {
                    Utils.logInfo("Corrupt database");
                    seedDatabase();
                    STDatabase.loadDatabase();
                }
                ProfileManager.Instance.initialiseProfiles();
            }

            // A missing currency_pref is taken as a fresh install, so extra first-run defaults are
            // set here before currency_pref itself is defaulted below.
            if (Utils.getOptionValueForKey("currency_pref", typeof(string)) == null) {
                // first time install
                Utils.setOptionValueForKey(NagManager.WHATS_NEW_SHOWN, true);
                Utils.setOptionValueForKey("show_note_pref", true);
                Utils.setOptionValueForKey("negate_expense_pref", true);
                Utils.setOptionValueForKey("csv_delimiter", "comma");
            }

            if (Utils.getOptionValueForKey("dark_mode_pref") == null) {
                Utils.setOptionValueForKey("dark_mode_pref", "off");
            }
            if (Utils.getOptionValueForKey("category_icon_style_pref") == null) {
                Utils.setOptionValueForKey("category_icon_style_pref", "filled");
            }
            if (Utils.getOptionValueForKey("currency_pref", typeof(string)) == null) {
                Utils.setOptionValueForKey("currency_pref", "Default");
            }
            if (Utils.getOptionValueForKey("category_order_pref", typeof(string)) == null) {
                Utils.setOptionValueForKey("category_order_pref", "fav");
            }
            if (Utils.getOptionValueForKey("summary_font_pref", typeof(string)) == null) {
                Utils.setOptionValueForKey("summary_font_pref", "chalk");
            }
            if (Utils.getOptionValueForKey("active_profile", typeof(string)) == null) {
                Utils.setOptionValueForKey("active_profile", "Personal");
            }
            if (!Utils.hasOption("include_transactions_pref")) {
                Utils.setOptionValueForKey("include_transactions_pref", true);
            }
            if (!Utils.hasOption("include_cat_totals_pref")) {
                Utils.setOptionValueForKey("include_cat_totals_pref", true);
            }
            if (!Utils.hasOption("include_charts_pref")) {
                Utils.setOptionValueForKey("include_charts_pref", true);
            }

            // An unset int option reads as 0, so 0 means "never set" and gets the default of 14.
            if ((int)Utils.getOptionValueForKey("auto_backup_history", typeof(int)) == 0) {
                Utils.setOptionValueForKey("auto_backup_history", 14);
            }

            // Only the hour and minute of this value are used by scheduleReminder, so the date
            // part of the default is irrelevant; the default fires at 12:00.
            if ((long)Utils.getOptionValueForKey("notify_time_pref", typeof(long)) == 0) {
                DateTime defaultTime = new DateTime(2000, 1, 1, 12, 0, 0);
                Utils.setOptionValueForKey("notify_time_pref", defaultTime.Ticks);
            }

            // The range offset is reset to 0 on every start, so the app opens on the current
            // period rather than the one last viewed.
            Utils.setOptionValueForKey("range_offset", 0);

            Utils.setOptionValueForKey("range_frequency", (int)StrategyManager.Instance.getDateRangeFrequency());

            // Runs before currency_pref is read below so older stored symbols are rewritten to
            // their current form first.
            convertCurrencySymbol();
            Utils.setOptionValueForKey("currency_default", CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);
            currencyInfo = CultureInfo.CurrentCulture.NumberFormat;
            // The culture format is cloned before the symbol is changed so
            // CultureInfo.CurrentCulture's own format object is left as it was.
            if ((string)Utils.getOptionValueForKey("currency_pref") != "Default") {
                var currencyInfo2 = (NumberFormatInfo)currencyInfo.Clone();
                currencyInfo2.CurrencySymbol = (string)Utils.getOptionValueForKey("currency_pref");
                currencyInfo = currencyInfo2;
            }
            Utils.setOptionValueForKey("animateBalance", false);

            // this calls the constructors so it creates the objects
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>();
            var thaiBuddhistCalendar = new System.Globalization.ThaiBuddhistCalendar();
            var umAlQuraCalendar = new System.Globalization.UmAlQuraCalendar();

            if ((int)Build.VERSION.SdkInt >= 24) {
                var builder = new StrictMode.VmPolicy.Builder();
                StrictMode.SetVmPolicy(builder.Build());
            }

            // this calls the constructors so it creates the objects
            SimpleIoc.Default.GetInstance<CategoriesViewModel>();
            SimpleIoc.Default.GetInstance<HubViewModel>();
            SimpleIoc.Default.GetInstance<TransactionsViewModel>();

            // The in-app purchase manager is initialised with no activity argument.
            ManagerFactory.IAPManager.initialise(null);
			
            // Test device ids must be set before ads are requested for them to get test ads.
            var requestConfiguration = new RequestConfiguration.Builder().SetTestDeviceIds(adTestDevices).Build();
            MobileAds.RequestConfiguration = requestConfiguration;

            // Set before AppInitialised is sent, so listeners that check Initialised see it true.
            Initialised = true;

            Log.Info("Spending", "App Init in: {0}s", (System.DateTime.Now - startTime).TotalMilliseconds / 1000.0);

            // Other components wait for this message before using the model.
            Messenger.Default.Send(new AppInitialised());

            // app has initialised while app was in foreground
 
            if (Utils.appIsInForeground()) {
                // If OnStart already fired while initialisation was still running, that pass
                // returned early because Initialised was false; this call with lifecycleEvent
                // false runs the foreground work now.
                applicationEnteredForeground(false);
            }
        }

        /// <summary>
        /// Maps dark_mode_pref to the AppCompat default night mode: null or "off" forces light,
        /// "on" forces dark, and any other value follows the system on Android Q or later,
        /// otherwise battery saver.
        /// </summary>
        void setTheme() {
            var currentNightMode = (String)Utils.getOptionValueForKey("dark_mode_pref"); // this is on or off
            var nightModeFlags = Resources.Configuration.UiMode & UiMode.NightMask;

            if (currentNightMode == null || currentNightMode == "off") {
                AppCompatDelegate.DefaultNightMode = AppCompatDelegate.ModeNightNo;
            }
            else if (currentNightMode == "on") {
                AppCompatDelegate.DefaultNightMode = AppCompatDelegate.ModeNightYes;
            }
            else {
                // ModeNightFollowSystem is used only when Utils.isAndroidQ() is true; older
                // releases use AutoBattery.
                AppCompatDelegate.DefaultNightMode = (Utils.isAndroidQ() ? AppCompatDelegate.ModeNightFollowSystem : AppCompatDelegate.ModeNightAutoBattery);
            }
        }

        /// <summary>
        /// Rewrites older stored currency_pref values to the forms now used, and for the listed
        /// codes turns on use_currency_code unless it is already on. Example: a stored "NIS"
        /// becomes "ILS"; a stored "BRL" turns on use_currency_code and is kept.
        /// </summary>
        void convertCurrencySymbol() {
            string currentCurrency = (string)Utils.getOptionValueForKey("currency_pref", typeof(string));
            // use_currency_code is only ever switched on here, never off.
            if (!Utils.optionEnabled("use_currency_code")) {
                List<string> currenciesRequiringIOS = new List<string>() { "SRD", "KES", "NGN", "GEL", "AZN", "COP", "VND", "HKD", "BYR", "BRL" };
                if (currenciesRequiringIOS.Contains(currentCurrency)) {
                    Utils.setOptionValueForKey("use_currency_code", true);
                }
            }
            if (currentCurrency == "NIS") {
                Utils.setOptionValueForKey("currency_pref", "ILS");
            }
            else if (currentCurrency == "BD") {
                Utils.setOptionValueForKey("currency_pref", "BDT");
            }
            else if (currentCurrency == "¢" || currentCurrency == "Ls" || currentCurrency == "Lt" || currentCurrency == "ƒ") {
                Utils.setOptionValueForKey("currency_pref", "€");
            }
            else if (currentCurrency == "₨") {
                Utils.setOptionValueForKey("currency_pref", "Rs");
            }
            else if (currentCurrency == "лв") {
                Utils.setOptionValueForKey("currency_pref", "лв.");
            }
            else if (currentCurrency == "Gs") {
                Utils.setOptionValueForKey("currency_pref", "Gs.");
            }
        }

        /// <summary>
        /// Cancels the four reminder alarms and schedules new ones for the reminders_freq setting
        /// at the notify_time_pref time of day. Daily sets four alarms, weekly four, monthly two,
        /// and Never leaves all cancelled. On Android 13+ without notification permission it
        /// returns before cancelling anything.
        /// </summary>
        public void scheduleReminder() {
            var alarmManager = (AlarmManager)GetSystemService(AlarmService);

            // POST_NOTIFICATIONS is a runtime permission only from Tiramisu; without it the method
            // exits and existing alarms stay as they were.
            if (Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Tiramisu &&
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.PostNotifications) != Android.Content.PM.Permission.Granted) {
                return;
            }

            string alertTitle = "Spending Tracker";
            string message = "Touch to add your recent expenses.";
            var intent = new Intent(this, typeof(AlarmReceiver));
            intent.PutExtra("message", message);
            intent.PutExtra("title", alertTitle);

            // Request codes 0 to 3 give four distinct PendingIntents for the same intent, so each
            // alarm slot can be replaced or cancelled on its own; UpdateCurrent refreshes the
            // extras.
            PendingIntent pendingIntent1 = PendingIntent.GetBroadcast(this, 0, intent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
            PendingIntent pendingIntent2 = PendingIntent.GetBroadcast(this, 1, intent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
            PendingIntent pendingIntent3 = PendingIntent.GetBroadcast(this, 2, intent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
            PendingIntent pendingIntent4 = PendingIntent.GetBroadcast(this, 3, intent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
            // All slots are cleared first so a switch to a frequency that uses fewer alarms, or to
            // Never, leaves no old ones behind.
            alarmManager.Cancel(pendingIntent1);

            alarmManager.Cancel(pendingIntent2);

            alarmManager.Cancel(pendingIntent3);

            alarmManager.Cancel(pendingIntent4);

            // days starts at 5, or 28 after reminded_once, and each of the three scheduled
            // frequencies overrides it in the switch below.
            long days = 5;
            if (Utils.optionEnabled("reminded_once")) {
                days = 28;
                message = "Touch to add your recent expenses.";
            }
            // An unset reminders_freq reads as 0 and is cast to whichever enum member has that
            // value.
            Utilities.Enums.RemindersFrequency freq = (Utilities.Enums.RemindersFrequency)Utils.getOptionValueForKey("reminders_freq", typeof(int));
            switch (freq) {
                case Utilities.Enums.RemindersFrequency.EveryDay:
                    days = 1;
                    break;
                case Utilities.Enums.RemindersFrequency.EveryWeek:
                    days = 7;
                    break;
                case Utilities.Enums.RemindersFrequency.EveryMonth:
                    days = 30;
                    break;
                case Utilities.Enums.RemindersFrequency.Never:
                    return;
            }

            long millisecondsTillPrompt;

            // 86,400,000 ms in a day; times are compared as milliseconds since midnight, ignoring
            // seconds.
            long millisecondsInADay = 24 * 60 * 60 * 1000;
            var pickerTime = new DateTime((long)Utils.getOptionValueForKey("notify_time_pref", typeof(long)));
            // Only hour and minute of the stored ticks are used, e.g. 12:00 gives
            // (12*60+0)*60*1000 = 43,200,000.
            long pickerTimeMilliseconds = (pickerTime.Hour * 60 + pickerTime.Minute) * 60 * 1000;

            var nowTime = DateTime.Now;
            long nowTimeMilliseconds = (nowTime.Hour * 60 + nowTime.Minute) * 60 * 1000;
            long startTimeFromNowMilliseconds = 0;
            // Picker time still ahead today: the offset is the gap, e.g. picker 12:00 and now
            // 09:00 gives 10,800,000 ms (3 h).
            if (pickerTimeMilliseconds > nowTimeMilliseconds) {
                startTimeFromNowMilliseconds = (pickerTimeMilliseconds - nowTimeMilliseconds);
            }
            else {
                // Picker time already passed today: the offset runs to that time tomorrow, e.g.
                // picker 12:00, now 15:30 gives 86,400,000 - 12,600,000 = 73,800,000 ms. For
                // non-daily frequencies a day is taken off, giving -12,600,000, so adding whole
                // periods below lands on the picker time counted from today.
                startTimeFromNowMilliseconds = (millisecondsInADay - (nowTimeMilliseconds - pickerTimeMilliseconds));
                if (freq != Utilities.Enums.RemindersFrequency.EveryDay) {
                    startTimeFromNowMilliseconds -= millisecondsInADay;
                }
            }
            // Each alarm is offset by a whole number of periods from the base offset. Continuing
            // the 15:30 example with weekly, the first alarm is -12,600,000 + 7 days = 592,200,000
            // ms, i.e. 12:00 seven days after today.
            switch (freq) {
                case Utilities.Enums.RemindersFrequency.EveryDay:
                    millisecondsTillPrompt = startTimeFromNowMilliseconds;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent1);

                    millisecondsTillPrompt = startTimeFromNowMilliseconds + (days) * 24 * 60 * 60 * 1000;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent2);

                    millisecondsTillPrompt = startTimeFromNowMilliseconds + (2 * days) * 24 * 60 * 60 * 1000;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent3);

                    millisecondsTillPrompt = startTimeFromNowMilliseconds + (3 * days) * 24 * 60 * 60 * 1000;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent4);
                    break;
                // Weekly starts one full period ahead (1 to 4 times days) rather than at the base
                // offset, unlike the daily case.
                case Utilities.Enums.RemindersFrequency.EveryWeek:
                    millisecondsTillPrompt = startTimeFromNowMilliseconds + (days) * 24 * 60 * 60 * 1000;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent1);

                    millisecondsTillPrompt = startTimeFromNowMilliseconds + (2 * days) * 24 * 60 * 60 * 1000;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent2);

                    millisecondsTillPrompt = startTimeFromNowMilliseconds + (3 * days) * 24 * 60 * 60 * 1000;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent3);

                    millisecondsTillPrompt = startTimeFromNowMilliseconds + (4 * days) * 24 * 60 * 60 * 1000;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent4);
                    break;
                // Monthly uses a fixed 30-day step and fills only the first two alarm slots.
                case Utilities.Enums.RemindersFrequency.EveryMonth:
                    millisecondsTillPrompt = startTimeFromNowMilliseconds + (days) * 24 * 60 * 60 * 1000;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent1);

                    millisecondsTillPrompt = startTimeFromNowMilliseconds + (2 * days) * 24 * 60 * 60 * 1000;
                    setAlarm(alarmManager, millisecondsTillPrompt, pendingIntent2);
                    break;
            }
        }

        /// <summary>
        /// Delays are relative to SystemClock.ElapsedRealtime, so the alarms count from boot time
        /// and are not moved by wall-clock changes. Exact alarms are used on KitKat and later, and
        /// from Android S only when exact-alarm scheduling is allowed.
        /// </summary>
        void setAlarm(AlarmManager alarmManager, long millisecondsTillPrompt, PendingIntent pendingIntent) {
            if (!OperatingSystem.IsAndroidVersionAtLeast((int)BuildVersionCodes.Kitkat)) {
                alarmManager.Set(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + millisecondsTillPrompt, pendingIntent);
            }
            else if (!OperatingSystem.IsAndroidVersionAtLeast((int)BuildVersionCodes.S)) {
                alarmManager.SetExact(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + millisecondsTillPrompt, pendingIntent);
            }
            else {
                // From Android S, exact alarms need the exact-alarm permission; without it an
                // inexact alarm that may still fire in idle mode is set.
                if (alarmManager.CanScheduleExactAlarms() == true) {
                    alarmManager.SetExact(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + millisecondsTillPrompt, pendingIntent);
                }
                else {
                    alarmManager.SetAndAllowWhileIdle(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + millisecondsTillPrompt, pendingIntent);
                }
            }
        }

        public override void OnTrimMemory(TrimMemory level) {
            base.OnTrimMemory(level);
        }

        /// <summary>
        /// Logs the absolute path of the given file and, for directories, of everything beneath it
        /// by recursion.
        /// </summary>
        private void listAllFiles(Java.IO.File file) {
            Utils.logDebug(file.AbsolutePath);
            if (file.IsDirectory) {
                foreach (var subFile in file.ListFiles()) {
                    listAllFiles(subFile);
                }
            }
        }

        /// <summary>
        /// Creates or overwrites DBPath from the backup file if present, otherwise from the bundled
        /// raw database resource; the caller loads the database afterwards.
        /// </summary>
        void seedDatabase() {
            if (File.Exists(DBBackupPath)) {
                var readStream = new StreamReader(DBBackupPath).BaseStream;
                var writeStream = new FileStream(DBPath, FileMode.Create, System.IO.FileAccess.Write);
                ReadWriteStream(readStream, writeStream);
            }
            else {
                Stream readStream = Resources.OpenRawResource(Resource.Raw.SpendingTracker);
                FileStream writeStream = new FileStream(DBPath, FileMode.Create, System.IO.FileAccess.Write);
                ReadWriteStream(readStream, writeStream);
            }
        }

        /// <summary>
        /// Always copies the bundled raw database over DBPath, ignoring any backup file; the caller
        /// must reload the database and model after this.
        /// </summary>
        public void reseedDatabase() {
            Stream readStream = Resources.OpenRawResource(Resource.Raw.SpendingTracker);
            FileStream writeStream = new FileStream(DBPath, FileMode.Create, System.IO.FileAccess.Write);
            ReadWriteStream(readStream, writeStream);
        }

        /// <summary>
        /// Loads either an iOS-format file or the normal database, falling back to a reseeded copy
        /// if the load reports a broken file, then rebuilds the model with a time-period reset.
        /// Returns true when the fallback was used.
        /// </summary>
        public bool switchDatabase(STDatabase.Source source, DateTime backupDate) {
            bool brokenDB = false;
            if (source == STDatabase.Source.iosFile) {
                brokenDB = STDatabase.loadIOSDatabase();
            }
            else {
                brokenDB = STDatabase.loadDatabase();
           }
            if (brokenDB) {
                seedDatabase();
                STDatabase.loadDatabase();
            }
            
            // The backup date goes to profile initialisation only for non-iOS sources; for iOS
            // files null is passed.
            refreshModel(true, source != STDatabase.Source.iosFile ? backupDate : default(DateTime?));
            return brokenDB;
        }

        public bool refreshModel() {
            return refreshModel(false, null);
        }

        /// <summary>
        /// Reloads profiles, categories and transactions from the database, then signals the UI in
        /// that order. With reset true the time-period view model goes back to the current
        /// date-range frequency. It returns true in every case.
        /// </summary>
        public bool refreshModel(bool reset, DateTime? backupDate) {
            ProfileManager.Instance.initialiseProfiles(backupDate);
            if (reset) {
                // The time period is reset before categories and transactions are refreshed so
                // they are rebuilt for the new range.
                SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().resetTimePeriod(StrategyManager.Instance.DateRangeFrequency);
            }
            CategoryManager.Instance.refreshCategories();
            TransactionManager.Instance.refreshTransactions();
            // Signals go out after all managers have refreshed, so listeners read consistent data.
            Messenger.Default.Send(new RefreshProfilesSignal());
            Messenger.Default.Send(new RefreshCategoriesSignal());
            Messenger.Default.Send(new RefreshTransactionsSignal());
            return true;
        }

        /// <summary>
        /// Marks data as changed for the background backup check and, when widgets exist and the
        /// app is in the foreground, schedules a widget update with their ids.
        /// </summary>
        public void setDataChanged() {
            dataChanged = true;

            var intent = new ComponentName(this, Java.Lang.Class.FromType(typeof(Widget.Widget)).Name);
            int[] appWidgetIds = AppWidgetManager.GetInstance(this).GetAppWidgetIds(intent);
            // GetAppWidgetIds returns the ids of placed widgets of this provider class; with none
            // placed, no update work is scheduled.
            if (appWidgetIds.Length > 0 && Utils.appIsInForeground()) {
                BackgroundWorkManager.Instance.scheduleWidgetService(context, appWidgetIds);
            }
        }

        /// <summary>
        /// Copies readStream to writeStream in 256-byte chunks until Read returns 0, then closes
        /// both streams; the caller must not use either stream afterwards.
        /// </summary>
        private void ReadWriteStream(Stream readStream, Stream writeStream) {
            int Length = 256;
            Byte[] buffer = new Byte[Length];
            int bytesRead = readStream.Read(buffer, 0, Length);
            // write the required bytes
            while (bytesRead > 0) {
                writeStream.Write(buffer, 0, bytesRead);
                bytesRead = readStream.Read(buffer, 0, Length);
            }
            readStream.Close();
            writeStream.Close();
        }

        /// <summary>
        /// Inserts two categories, a default profile and three transactions inside one database
        /// transaction. Each category is saved before its transactions so category1.Id and
        /// category4.Id are set when used as CategoryId.
        /// </summary>
        void seedData() {
            STDatabase.RunInTransactionStatic(() => {
                var category1 = new Category() { Name = "Clothes", Type = "Expense", Icon = "172-pricetag", UsedCount = 0 };
                STDatabase.SaveItem(category1);

                var category4 = new Category() { Name = "Salary", Type = "Income", Icon = "119-piggy-bank", UsedCount = 0 };
                STDatabase.SaveItem(category4);

                var profile = new Profile() { Name = "Personal", IsDefault = true };
                STDatabase.SaveItem(profile);

                // Dates are relative to today: today, five days ago and yesterday for the three
                // transactions.
                var transaction1 = new Transaction() { Type = "Expense", Date = DateTime.Today.AddDays(0), Amount = 100, OccurrenceNumber = 0, Recurring = false, Reconciled = false, Note = "", CategoryId = category1.Id };
                STDatabase.SaveItem(transaction1);

                var transaction3 = new Transaction() { Type = "Expense", Date = DateTime.Today.AddDays(-5), Amount = 250.99, OccurrenceNumber = 0, Recurring = false, Reconciled = false, Note = "", CategoryId = category1.Id };
                STDatabase.SaveItem(transaction3);

                var transaction7 = new Transaction() { Type = "Income", Date = DateTime.Today.AddDays(-1), Amount = 500.00, OccurrenceNumber = 0, Recurring = false, Reconciled = false, Note = "", CategoryId = category4.Id };
                STDatabase.SaveItem(transaction7);
            });
        }

        /// <summary>
        /// Exported to Java and tagged OnStart so the process lifecycle calls it when the app first
        /// becomes visible.
        /// </summary>
        [Lifecycle.Event.OnStart]
        [Java.Interop.Export]
        public void applicationEnteredForeground() {
            applicationEnteredForeground(true);
        }

        /// <summary>
        /// lifecycleEvent is true for the real OnStart callback and false for the call made at the
        /// end of initialiseApp. The locked part decides whether to run and consumes first_time
        /// once; the rest runs on a background task.
        /// </summary>
        void applicationEnteredForeground(bool lifecycleEvent) {
            long firstTimeTicks = 0;
            DateTime? firstTimeDate = null;
            // The lock keeps the lifecycle call and the initialiseApp call from both reading and
            // removing first_time, so only one of them treats the start as first-time.
            lock (mutex) {
                firstTimeTicks = (long)Utils.getOptionValueForKey("first_time", typeof(long));
                if (!lifecycleEvent) {
                    // The call from initialiseApp does nothing if first_time has been consumed or
                    // if no real OnStart has yet occurred.
                    if (firstTimeTicks == 0 || !appStarted) {
                        Utils.logDebug("appEntererForeground abandoned, " + (firstTimeTicks == 0 ? "not first time" : "app not yet in foreground"));
                        return;
                    }
                }
                // Only the real lifecycle event marks the app as started.
                if (lifecycleEvent) {
                    appStarted = true;
                }

                Utils.logDebug("App entered foreground " + (Utils.isUIThread() ? "UI thread" : "non UI thread"));
                // Before initialisation ends the pass stops here, and initialiseApp repeats it
                // later with lifecycleEvent false.
                if (!Instance.Initialised) {
                    Utils.logDebug("App not initialised");
                    return;
                }

                // first_time is removed so later foreground entries in the same process take the
                // non-first-time branch.
                if (firstTimeTicks > 0) {
                    Utils.removeOptionValueForKey("first_time");
                    firstTimeDate = new DateTime(firstTimeTicks);
                }
            }

            // On the first foreground entry cloud sync is initialised and awaited; on later ones
            // the existing manager is just started. Failures during initialisation are logged and
            // reported, not rethrown.
            Task.Run(async () => {
                if (firstTimeTicks > 0) {
                    // this is first time startup - startup Dropbox
                    try {
                        Utils.logDebug("Initialise Dropbox");
                        await DropboxManager.initialiseCloud();
                    }
                    catch (System.Exception e) {
                        Utils.logDebug(string.Format("Error initialising Dropbox Sync: {0}", e.ToString()));
                        Crashes.TrackError(e);
                    }
                }
                else {
                    Utils.logDebug("Start Dropbox");
                    DropboxManager.Instance.start();
                }

                // The last-used date is stored per active profile name by
                // applicationEnteredBackground; 0 means it was never recorded.
                var lastUsedTicks = (long)Utils.getOptionValueForKey($"{ProfileManager.Instance.ActiveProfile.Name}_last_used_date", typeof(long));
                var lastUsedDate = new DateTime(lastUsedTicks);

                // Only when the app was last used before today is the period boundary checked.
                // startOfRange is the first date of the current range at offset 0.
                if (lastUsedTicks > 0 && lastUsedDate < DateTime.Today) {
                    var startOfRange = DateUtils.getDateRange(0, DateUtils.getDateRangeFrequencyFromString(StrategyManager.Instance.DateRangeFrequency), StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay)[0];
                    if (lastUsedDate < startOfRange) {
                        Utils.logDebug("New Time Period");
                        Utils.setOptionValueForKey("new_time_period", true);
                    }

                    // A full refresh with reset is done when the last use was before the current
                    // period; otherwise a plain refresh is done only if future transactions are
                    // hidden, since the new day changes what is hidden. Neither runs on a
                    // first-time start from today.
                    if (firstTimeTicks == 0 || firstTimeDate < DateTime.Today) {
                        if (lastUsedDate < startOfRange) {
                            Instance.refreshModel(true, null);
                        }
                        else if (StrategyManager.Instance.HideFutureTransactions) {
                            // If HideFuture transactions is set, maybe department of the new day will affect included transactions.
                            // We tests if a new date has been reached at the start of refreshTransactions, so must do a refresh here
                            Instance.refreshModel();
                        }
                    }
                }
                Utils.logDebug("Model refreshed");
                // Set after any refresh so listeners to ModelUpToDate see current data.
                ModelUpToDate = true;
                Messenger.Default.Send(new ModelUpToDate());

                SettingsManager.loadSettings();
 
                NagManager.appEnteredForeground(true);
 
                // Purchases are fetched last, with the first-time flag passed through.
                await ManagerFactory.IAPManager.getPurchases(firstTimeTicks > 0);
            });
        }

        /// <summary>
        /// Exported to Java and tagged OnStop so it runs when the whole app is no longer visible.
        /// It does nothing before initialisation.
        /// </summary>
        [Lifecycle.Event.OnStop]
        [Java.Interop.Export]
        public void applicationEnteredBackground() {
            Utils.logDebug("App entered background");
            if (!Instance.Initialised) {
                return;
            }
            Instance.scheduleReminder();

            // A backup is scheduled only if data changed since the last background entry and auto
            // backup is on; the flag is then cleared either way.
            if (dataChanged && Utils.optionEnabled("auto_backup_pref")) {
                BackgroundWorkManager.Instance.scheduleBackupService(context);
            }
            dataChanged = false;
            // Today's date is stored for the active profile; the next foreground entry compares it
            // with the current period.
            Utils.setOptionValueForKey($"{ProfileManager.Instance.ActiveProfile.Name}_last_used_date", DateTime.Today.Ticks);
            ModelUpToDate = false;
            Utils.logDebug("Stop Dropbox");
            DropboxManager.Instance.stop();
        }
    }
}
