/*
 * Defines the Android Application subclass that holds process-wide state: a static application
 * context, the current culture, and helpers for orientation, width and version text. The runtime
 * builds it first; the constructor stores the context and defaults the culture to Chinese.
 * OnCreate then sets up, in order, the device ID, the shared platform interface, the database and
 * the gauge font. It also hooks a handler for unhandled exceptions that logs and relaunches
 * MainActivity, and Dispose removes that hook.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Java.Util;
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.CoreShared;
using GaugeLib;

namespace QuavaRel.DiagnosticApp.Android
{
    [Application(Debuggable = false, Icon = "@drawable/ic_launcher")]
    internal class AppContext : Application
    {
        private Context _context;

        /// <summary>
        /// Set in the constructor, so the static helpers here and in the other classes depend on
        /// the Application already existing.
        /// </summary>
        public static Context GetApplicationContext { get; private set; }

        public static System.Globalization.CultureInfo CurrentCultureInfo { get; private set; }

        public AppContext(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            CurrentCultureInfo = CoreShared.Defines.CultureInfoChinese;
            GetApplicationContext = ApplicationContext;
        }

        /// <summary>
        /// Picks the Chinese culture when the device locale language is "zh" and the default
        /// culture otherwise. It returns true only when the culture changed: after a switch from zh
        /// to en, the first call returns true and the next returns false.
        /// </summary>
        public static bool CheckCurrentLanguage()
        {
            var curDeviceLang = Locale.Default;

            var oldLang = CurrentCultureInfo;
            if (curDeviceLang.Language == "zh")
            {
                CurrentCultureInfo = Defines.CultureInfoChinese;
            }
            else
            {
                CurrentCultureInfo = Defines.CultureInfo;
            }

            return CurrentCultureInfo != oldLang;
        }
        public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
          
            var lang = newConfig.Locale;
        }

        public static bool IsLandscape
        {
            get { return GetApplicationContext.Resources.Configuration.Orientation == Orientation.Landscape; }
        }

        public static string AppVersion
        {
            get 
            { 
                var verName = GetApplicationContext.PackageManager.GetPackageInfo(GetApplicationContext.PackageName, 0).VersionName;
                // Removes the last two characters of the version name; a version name shorter than
                // two characters would make Substring throw.
                return Resource.String.Common_AppTitle.GetResourceString() + " " + verName.Substring(0, verName.Length - 2);
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _context = this;
            DeviceIdHolder.Init();
            CommonSingleton.Init(new AndroidInterface());
            DatabaseManager.CreateDatabase();
            GaugeView.SetFont(Singleton.Instance.Calibri);

            AndroidEnvironment.UnhandledExceptionRaiser += MyApp_UnhandledExceptionHandler;
        }

        void MyApp_UnhandledExceptionHandler(object sender, RaiseThrowableEventArgs e)
        {
            // Logs only when an exception is present and LKCChecker reports no error; the relaunch
            // below happens either way.
            if (e != null && e.Exception != null && LKCChecker.Instance.Error == null)
            {
                Loger.WriteFatalError(e.Exception.Message + "\n" + e.Exception + "\n" + e.Exception.StackTrace);
            }
            var intent = new Intent(_context, typeof(MainActivity));
            // NewTask is needed because the activity is started from the Application context
            // rather than from an Activity.
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }

        public static int GetWidthDp()
        {
            // Converts the screen width in pixels to dp through the ToDp extension.
            return GetApplicationContext.Resources.DisplayMetrics.WidthPixels.ToDp();
        }
        public static int GetWidthPx()
        {
            return GetApplicationContext.Resources.DisplayMetrics.WidthPixels;
        }


        /// <summary>
        /// A screen wider than 620 dp counts as tablet width.
        /// </summary>
        public static bool IsTabletWidth => GetWidthDp() > 620;

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes from the static runtime event so it no longer references this
            // instance's handler.
            AndroidEnvironment.UnhandledExceptionRaiser -= MyApp_UnhandledExceptionHandler;
            base.Dispose(disposing);
        }

    }
}
