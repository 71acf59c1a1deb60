/*
 * Builds the data-and-privacy settings screen and carries out what each of its rows asks for.
 * OnCreateView inflates a table and sends every tagged row to one click handler, which switches on
 * the row's tag string. It also binds a switch to a stored option and shows the privacy-options
 * rows only when the consent platform requires them. Row clicks open web pages, show the consent
 * form, or build email intents. Device details and the database export are prepared on a worker
 * task, and the chooser is then started on the UI thread. A small listener class turns a C#
 * delegate into the consent form's Java dismissal callback.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;

using SpendingTracker.Database;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using AndroidX.Core.Content;
using Java.Util;

namespace SpendingTracker.Views
{
    public class DataPrivacyFragment : MySherlockFragment
    {
        TableLayout settingsTable;
        CompoundButton disableCrash;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without this the fragment would not receive OnOptionsItemSelected, so the Home (up)
            // item handled below would never reach it.
            HasOptionsMenu = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.fragment_settings_data_privacy, container, false);

            // The up arrow is shown only when the host activity declares a parent; the cast
            // assumes the host is an AppCompatActivity.
            if (NavUtils.GetParentActivityName(Activity) != null)
            {
                ((AndroidX.AppCompat.App.AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            settingsTable = v.FindViewById<TableLayout>(Resource.Id.settingsTable);
            // Only direct children that are TableRows with a non-null Tag get the handler, so
            // headers, separators and untagged rows stay inert.
            for (int i = 0; i < settingsTable.ChildCount; i++)
            {
                var child = settingsTable.GetChildAt(i);
                if ((child as TableRow) != null && child.Tag != null)
                {
                    child.Click += settingsRow_Click;
                }
            }

            disableCrash = v.FindViewById<CompoundButton>(Resource.Id.disableCrashSwitch);
            // The stored value is set before the handler is attached on the next line, so loading
            // the switch does not fire CheckedChange and write the same value back.
            disableCrash.Checked = Utils.optionEnabled("crash_reports_disabled");
            disableCrash.CheckedChange += this.disableCrash_CheckedChange;

            // Privacy Options
            var consentInformation = Xamarin.Google.UserMesssagingPlatform.UserMessagingPlatform.GetConsentInformation(Activity);
            // When the pro option is enabled the privacy rows are always hidden; otherwise they
            // are visible only if the status is Required.
            var userConsent = Utils.optionEnabled("com.telririx.spendingtracker.pro_upgrade") ? false :
                consentInformation.PrivacyOptionsRequirementStatus == Xamarin.Google.UserMesssagingPlatform.ConsentInformationPrivacyOptionsRequirementStatus.Required;
            var privacyOptionsHeader = settingsTable.FindViewById(Resource.Id.privacyOptionsHeader);
            privacyOptionsHeader.Visibility = userConsent ? ViewStates.Visible : ViewStates.Gone;
            // The child just above the header is toggled together with it, so both appear or
            // vanish as a pair.
            settingsTable.GetChildAt(settingsTable.IndexOfChild(privacyOptionsHeader) - 1).Visibility = userConsent ? ViewStates.Visible : ViewStates.Gone;

            return v;
        }

        void disableCrash_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            clearFocus();
            // The new value is saved at once, with no separate save step.
            Utils.setOptionValueForKey("crash_reports_disabled", e.IsChecked);
        }

        void help_Click(object sender, EventArgs e)
        {
            HelpViewModel help = SimpleIoc.Default.GetInstance<HelpViewModel>();
            var helpArray = help.HelpBudgetModeSetting.Value;
            showHelp(helpArray);
        }

        async void settingsRow_Click(object sender, EventArgs e)
        {
            // The tag must be a Java string, because any other type fails this cast. Tags that
            // match no case fall through to default and do nothing.
            string selectedSettingId = ((Java.Lang.String)((TableRow)sender).Tag).ToString();
            switch (selectedSettingId)
            {
                case "11":
                    // Without a connection the alert is shown and break skips opening the policy
                    // page; the alert is not awaited.
                    if (!Utils.hasInternet())
                    {
                        ViewModelLocator.AlertService.showAsync("An internet connection is required to view the Privacy Policy.", AlertType.Error);
                        break;
                    }

                    var privacyIntent = new Intent(Activity, typeof(WebViewActivity));
                    privacyIntent.PutExtra("url", "http://www.telririx.com/spendingtracker/privacy_policy.html");
                    StartActivity(privacyIntent);
                    break;
                case "14":
                    // Unlike case 11, no connectivity check is made, and the extra holds a bare
                    // file name instead of a full URL.
                    var cookiesIntent = new Intent(Activity, typeof(WebViewActivity));
                    cookiesIntent.PutExtra("url", "cookies_policy.html");
                    StartActivity(cookiesIntent);
                    break;
                case "15":
                    // The callback receives a non-null FormError when the form cannot be shown,
                    // and the user then sees a retry message.
                    Xamarin.Google.UserMesssagingPlatform.UserMessagingPlatform.ShowPrivacyOptionsForm(Activity, new ConsentFormOnConsentFormDismissedListener(formError => {
                        if (formError != null)
                        {
                            ViewModelLocator.AlertService.showAsync("Form is still loading. Please try again later.", AlertType.Error);
                        }
                    }));
                    break;
                case "13":
                    var email = new Intent(Intent.ActionSend);
                    // The message/rfc822 type makes the chooser offer mail apps rather than every
                    // app that accepts text.
                    email.SetType("message/rfc822");
                    email.PutExtra(Intent.ExtraEmail, new[] { "support@telririx.com" });
                    var r = "Spending Tracker Privacy Request";
                    email.PutExtra(Intent.ExtraSubject, r);
                    // Device details are gathered on a worker thread, and the handler stays
                    // suspended until the chooser has been launched from the UI thread.
                    await Task.Run(async () =>
                    {
                        var manufacturer = Android.OS.Build.Manufacturer;
                        var model = Android.OS.Build.Model;
                        // On API 33 and later the PackageInfoFlags overload is used; earlier
                        // versions take the int-flag overload with 0.
                        var packageInfo = OperatingSystem.IsAndroidVersionAtLeast(33) ?
                                        Android.App.Application.Context.PackageManager
                                        .GetPackageInfo(Android.App.Application.Context.PackageName, Android.Content.PM.PackageManager.PackageInfoFlags.Of(0))
                                        : Android.App.Application.Context.PackageManager
                                        .GetPackageInfo(Android.App.Application.Context.PackageName, 0);
                        var version = packageInfo.VersionName;
                        var android = Android.OS.Build.VERSION.Release;
                        var region = Locale.Default.DisplayCountry;
                        var androidId = Settings.Secure.GetString(Activity.ContentResolver, Settings.Secure.AndroidId);
                        var isPro = Utils.optionEnabled("com.telririx.spendingtracker.pro_upgrade");
                        // The two leading newlines leave room for the user's own text above the
                        // details. Placeholders 0–6 follow the argument order, so a pro user gets
                        // "Pro: Yes".
                        var messageString = "\n\nAndroid Id: {0}\nMake: {1}\nModel: {2}\nVersion: {3}\nOS: {4}\nRegion: {5}\nPro: {6}";
                        email.PutExtra(Intent.ExtraText, String.Format(messageString, androidId, manufacturer, model, version, android, region, isPro ? "Yes" : "No"));

                        await ViewModelLocator.AppService.runInUIThread(() =>
                        {
                            // StartActivity and Toast need the UI thread, which is why this runs
                            // inside runInUIThread.
                            try
                            {
                                StartActivity(Intent.CreateChooser(email, "Send mail..."));
                            }
                            catch (Android.Content.ActivityNotFoundException)
                            {
                                // If no app can take the intent, ActivityNotFoundException is
                                // caught and a short toast is shown instead.
                                Toast.MakeText(Activity, "There are no email clients installed.", ToastLength.Short).Show();

                            }
                        });
                    });
                    break;
                case "21":
                    var exportEmail = new Intent(Intent.ActionSend);
                    // This case builds the same details as case 13 but leaves out the Android Id,
                    // and it attaches the database file.
                    exportEmail.SetType("application/x-sqlite3");
                    exportEmail.PutExtra(Intent.ExtraEmail, new[] { "support@telririx.com" });
                    var request = "Spending Tracker Android Data";
                    exportEmail.PutExtra(Intent.ExtraSubject, request);
                    await Task.Run(async () =>
                    {
                        var manufacturer = Android.OS.Build.Manufacturer;
                        var model = Android.OS.Build.Model;
                        var packageInfo = OperatingSystem.IsAndroidVersionAtLeast(33) ?
                                        Android.App.Application.Context.PackageManager
                                        .GetPackageInfo(Android.App.Application.Context.PackageName, Android.Content.PM.PackageManager.PackageInfoFlags.Of(0))
                                        : Android.App.Application.Context.PackageManager
                                        .GetPackageInfo(Android.App.Application.Context.PackageName, 0);
                        var version = packageInfo.VersionName;
                        var android = Android.OS.Build.VERSION.Release;
                        var region = Locale.Default.DisplayCountry;
                        var isPro = Utils.optionEnabled("com.telririx.spendingtracker.pro_upgrade");
                        var messageString = "\n\nMake: {0}\nModel: {1}\nVersion: {2}\nOS: {3}\nRegion: {4}\nPro: {5}";
                        exportEmail.PutExtra(Intent.ExtraText, String.Format(messageString, manufacturer, model, version, android, region, isPro ? "Yes" : "No"));

                        // The database is unloaded before its file is read and loaded again right
                        // after, so the bytes are copied while it is not in use.
                        STDatabase.unloadDatabase();
                        byte[] allDBBytes = File.ReadAllBytes(ViewModelLocator.AppService.getDBPath());
                        STDatabase.loadDatabase();

                        // The export goes into an "exports" folder under the app's external files
                        // directory; Mkdirs also creates any missing parent folders.
                        var path = Path.Combine(Activity.GetExternalFilesDir(null).Path, "exports");
                        var exportDir = new Java.IO.File(path);
                        if (!exportDir.Exists())
                        {
                            exportDir.Mkdirs();
                        }
                        path = Path.Combine(path, "SpendingTracker.sqlite");
                        // FileMode.Create overwrites any earlier export, so only one
                        // SpendingTracker.sqlite file is kept.
                        using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                        {
                            fs.Write(allDBBytes, 0, allDBBytes.Length);
                        }
                        // The attachment is added only if the file exists; otherwise the email
                        // goes out with the text alone.
                        if (File.Exists(path))
                        {
                            var file = new Java.IO.File(path);
                            // FileProvider turns the path into a content URI. The authority must
                            // match a provider declared in the manifest whose paths include the
                            // exports folder.
                            var bitmapUri = FileProvider.GetUriForFile(Context, "com.telririx.spendingtracker.fileprovider", file);

                            // GrantReadUriPermission lets the receiving mail app read the content
                            // URI. SetFlags replaces any flags set earlier.
                            exportEmail.SetFlags(ActivityFlags.NoHistory | ActivityFlags.GrantReadUriPermission);
                            exportEmail.PutExtra(Intent.ExtraStream, bitmapUri);
                        }

                        await ViewModelLocator.AppService.runInUIThread(() =>
                        {
                            try
                            {
                                StartActivity(Intent.CreateChooser(exportEmail, "Send mail..."));
                            }
                            catch (Android.Content.ActivityNotFoundException)
                            {
                                Toast.MakeText(Activity, "There are no email clients installed.", ToastLength.Short).Show();

                            }
                        });
                    });
                    break;
                default:
                    break;
            }
        }

        [Obsolete]
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Up navigation finishes the activity, so the user returns to whatever lies
                    // below it in the back stack; returning true marks the item as handled.
                    Activity.Finish();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        public static DataPrivacyFragment newInstance()
        {
            var fragment = new DataPrivacyFragment();
            return fragment;
        }
    }

    /// <summary>
    /// This adapts a C# delegate to the consent form's Java dismissal interface. The
    /// Java.Lang.Object base is what lets the binding pass it across to Java; every dismissal is
    /// forwarded unchanged, including a null error.
    /// </summary>
    internal class ConsentFormOnConsentFormDismissedListener : Java.Lang.Object, Xamarin.Google.UserMesssagingPlatform.IConsentFormOnConsentFormDismissedListener
    {
        private readonly Action<Xamarin.Google.UserMesssagingPlatform.FormError> onDismissed;

        public ConsentFormOnConsentFormDismissedListener(Action<Xamarin.Google.UserMesssagingPlatform.FormError> onDismissed)
        {
            this.onDismissed = onDismissed;
        }

        public void OnConsentFormDismissed(Xamarin.Google.UserMesssagingPlatform.FormError formError)
        {
            onDismissed(formError);
        }
    }
}
