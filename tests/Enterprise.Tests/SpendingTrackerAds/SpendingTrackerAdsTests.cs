using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Gms.Ads.Interstitial;
using Device;
using SpendingTracker.Managers;
using SpendingTracker.Utilities;
using Xamarin.Google.UserMesssagingPlatform;
using Xunit;

namespace Enterprise.Tests.SpendingTrackerAds
{
    /// <summary>
    /// Spending Tracker's ads, consent and data privacy, nags, help and hints, and bottom tabs on the Device, each started
    /// from TabActivity on a new data folder; the remote settings JSON comes from a loopback server the test starts.
    /// </summary>
    [Collection(Enterprise.Tests.SpendingTracker.TestApp.Collection)]
    public class SpendingTrackerAdsTests
    {
        sealed class SettingsServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();

            public SettingsServer()
            {
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                Url = $"http://127.0.0.1:{port}/spendingtracker/android/settings.json";
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                Task.Run(async () =>
                {
                    while (listener.IsListening)
                    {
                        var context = await listener.GetContextAsync();
                        var body = Encoding.UTF8.GetBytes(Json);
                        context.Response.ContentType = "application/json";
                        await context.Response.OutputStream.WriteAsync(body);
                        context.Response.Close();
                    }
                });
            }

            public string Url { get; }
            public string Json { get; set; }

            public static string Settings(int initialInterstitialEvents, int interstitialEvents, int interstitialGap, int rateEvents = 25) =>
                "{\"iRateOn\": true, \"iRateSignificantEvents\": " + rateEvents + ", \"nagOtherAppsPromoRatio\": 2, \"nagInitialSignificantEvents\": 20, " +
                "\"nagSignificantEvents\": 10, \"initialInterstitialEvents\": " + initialInterstitialEvents + ", \"interstitialEvents\": " + interstitialEvents +
                ", \"interstitialGap\": " + interstitialGap + ", \"bannerAdOn\": true, \"proUpgradeOn\": true}";

            public void Dispose() => listener.Close();
        }

        sealed class App : Enterprise.Tests.SpendingTracker.SpendingTrackerPhone
        {
            public SettingsServer Settings { get; }

            // hintsSeen: a user who has seen the first hints (ads and consent wait for them).
            public App(string settings, bool hintsSeen) : this(new SettingsServer { Json = settings }, hintsSeen)
            {
            }

            App(SettingsServer settings, bool hintsSeen) : base(settings.Url, () =>
            {
                InterstitialAd.Shown.Clear();
                foreach (string hint in new[] { "hint_spending", "hint_rotate", "hint_date" })
                    Utils.setOptionValueForKey(hint, hintsSeen);
            })
            {
                Settings = settings;
            }

            // A "like us" nag the app may show on coming to the summary is closed by its button.
            public string CloseNag(string screen) =>
                Regex.IsMatch(screen, @"-- dialog --[\s\S]*ImageButton close") ? Run("tap close") : screen;

            // A new expense of the first category, amount 5; the screen after saving it.
            public string AddExpense() =>
                Run("tap expense_button", "tap categoryRow", "tap list 0", "tap amountRow", "tap calc5", "tap calcDone", "menu menu_save");

            public override void Dispose()
            {
                base.Dispose();
                Settings.Dispose();
                Environment.SetEnvironmentVariable(Apps.SettingsUrl, null);
                UserMessagingPlatform.GetConsentInformation(null).Reset();
                Android.Content.PM.PackageManager.OutsideApps = false;
            }
        }

        [Fact]
        public void Ads_InterstitialAfterRemoteSettingsCounts_GapHolds_BannerGoneAfterPurchase()
        {
            using var app = new App(SettingsServer.Settings(initialInterstitialEvents: 1, interstitialEvents: 2, interstitialGap: 0), hintsSeen: true);
            Assert.Contains("AdView bannerAd \"banner ad, 1 load(s)\"", app.CloseNag(app.Run("screen")));

            // the first interstitial after 1 new transaction, then after every 2 (no gap)
            Assert.Contains("interstitial ad shown", app.AddExpense());
            Assert.DoesNotContain("interstitial ad shown", app.AddExpense());
            Assert.Contains("interstitial ad shown", app.AddExpense());
            Assert.Equal(2, InterstitialAd.Shown.Count);

            // the remote settings read on coming back set a 60 minute gap: none shows after 2 more
            app.Settings.Json = SettingsServer.Settings(1, 2, 60);
            app.CloseNag(app.Run("home", "reopen"));
            Assert.Equal(60, NagManager.Instance.InterstitialGap);
            app.AddExpense();
            Assert.DoesNotContain("interstitial ad shown", app.AddExpense());
            Assert.Equal(2, InterstitialAd.Shown.Count);

            // the test's own purchase removes the banner
            Plugin.InAppBilling.UnpaidStore.NextPurchase = id => new Plugin.InAppBilling.InAppBillingPurchase { ProductId = id, State = Plugin.InAppBilling.PurchaseState.Purchased, IsAcknowledged = false, TransactionIdentifier = "ads-1" };
            Assert.DoesNotContain("AdView", app.Run("menu remove_ads", "wait 300"));
            Assert.False(Utils.showInterstitialAds());
        }

        [Fact]
        public void Consent_FormAnswerRecorded_PrivacyOptions_PolicyPages_CrashOptOut_PrivacyEmail()
        {
            // the test's own call: consent is required here, and the user refuses on the form
            UserMessagingPlatform.RequireConsent(false);
            using var app = new App(SettingsServer.Settings(5, 2, 60), hintsSeen: true);
            string screen = app.CloseNag(app.Run("screen"));
            Assert.Equal(1, UserMessagingPlatform.FormsShown);
            Assert.False(UserMessagingPlatform.Answer);
            Assert.Contains("AdView bannerAd", screen);

            screen = app.Run("menu menu_settings", "tap settings_table 14");
            Assert.Contains("\"Privacy Options\"", screen);
            app.Run("tap settingsTable 3");
            Assert.Equal(2, UserMessagingPlatform.FormsShown);

            Assert.Contains("WebView \"http://www.telririx.com/spendingtracker/privacy_policy.html\"", app.Run("tap settingsTable 0"));
            app.Run("back");
            Assert.Contains("WebView \"file:///android_asset/cookies_policy.html\"", app.Run("tap settingsTable 1"));
            app.Run("back");

            Assert.Contains("disableCrashSwitch \"\" [x]", app.Run("check disableCrashSwitch"));
            Assert.False(Utils.crashReportingEnabled());

            Assert.Contains("intent android.intent.action.SEND to support@telririx.com \"Spending Tracker Privacy Request\"", app.Run("tap settingsTable 4"));
            Assert.Contains("intent android.intent.action.SEND to support@telririx.com \"Spending Tracker Android Data\"", app.Run("tap settingsTable 5"));
            // the database attached is the one the app opens, in its files folder
            Assert.Equal(File.ReadAllBytes(Path.Combine(app.Data, "files", "SpendingTracker.sqlite")), File.ReadAllBytes(Path.Combine(app.Data, "external", "exports", "SpendingTracker.sqlite")));
        }

        [Fact]
        public void Hints_Help_Feedback_RateNag_WhatsNewAfterUpdate()
        {
            using var app = new App(SettingsServer.Settings(5, 2, 60, rateEvents: 2), hintsSeen: false);
            Android.Content.PM.PackageManager.OutsideApps = true;   // the phone has a store app for the rating link
            string screen = app.CloseNag(app.Run("screen"));
            Assert.Contains("To get started, simply add your 'Expense' or 'Income'", screen);
            app.Run("tap close");

            Assert.Contains("WebView \"file:///android_asset/help.html\"", app.Run("menu menu_help"));
            app.Run("back");
            Assert.Contains("These details are required to be entered", app.Run("tap expense_button", "tap imageButton1"));   // a screen's help
            app.Run("dialog negative", "back");
            Assert.Contains("intent android.intent.action.SEND to support@telririx.example \"Spending Tracker Android Feedback - Priority\"", app.Run("menu menu_send_feedback"));

            // after 2 new transactions (the remote settings' count) the app asks for a rating
            Assert.Contains("you can rotate the device sideways", app.AddExpense());
            app.Run("tap close");
            screen = app.AddExpense();
            Assert.Contains("would you mind taking a moment to rate it?", screen);
            Assert.Contains("intent android.intent.action.SEND to support@feedback.example \"Spending Tracker Android Feedback - Priority\"", app.Run("dialog neutral"));

            // an update: the app comes back with What's New not yet shown
            Utils.removeOptionValueForKey(NagManager.WHATS_NEW_SHOWN);
            screen = app.Run("home", "reopen");
            Assert.Contains("TextView title \"What's New in 2.5\"", screen);
            Assert.Contains("\"Dark Theme\"", screen);
            Assert.DoesNotContain("What's New", app.Run("tap buttonClose"));
        }

        [Fact]
        public void BottomTabs_SwitchBetweenSummaryTransactionsCategories()
        {
            using var app = new App(SettingsServer.Settings(5, 2, 60), hintsSeen: true);
            app.CloseNag(app.Run("screen"));
            app.Run("menu menu_settings", "tap settings_table 7", "dialog 1", "back");
            string screen = app.CloseNag(app.Run("back"));
            Assert.Contains("BottomNavigationItemView summaryTab \"Spending\" [x]", screen);
            Assert.Contains("expense_button", screen);

            screen = app.Run("tap transactionsTab");
            Assert.Contains("BottomNavigationItemView transactionsTab \"Transactions\" [x]", screen);
            Assert.Contains("TextView empty_message", screen);
            Assert.Contains("TextView name \"Clothes\"", app.Run("tap categoriesTab"));
            Assert.Contains("expense_button", app.Run("tap summaryTab"));
        }
    }
}
