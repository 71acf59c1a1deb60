/*
 * Downloads a JSON settings document over HTTP and copies its values onto the NagManager
 * singleton. loadSettings forwards to the singleton's _loadSettings, which chooses the URL, reads
 * the body, parses it and passes the JObject to applySettings. The isLoadingSettings flag turns
 * away calls made while a load is still running. Download and parse failures are only logged, so
 * NagManager keeps whatever values it already had.
 */
using SpendingTracker.Utilities;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;

namespace SpendingTracker.Managers
{
    public sealed class SettingsManager
    {
        static readonly SettingsManager instance = new SettingsManager();
        bool isLoadingSettings;
        bool debug;

        SettingsManager()
        {
        }

        public static SettingsManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Every key is read before anything is assigned. A missing or mistyped required key such
        /// as bannerAdOn makes its cast throw, which leaves NagManager untouched, and _loadSettings
        /// catches and logs the exception.
        /// </summary>
        public void applySettings(JObject parsedJson)
        {
            var ratingEvents = (bool)parsedJson["iRateOn"];
            var rateEvents = (int)parsedJson["iRateSignificantEvents"];
            var otherAppsPromoRatio = (int)parsedJson["nagOtherAppsPromoRatio"];
            var initialEvents = (int)parsedJson["nagInitialSignificantEvents"];
            var events = (int)parsedJson["nagSignificantEvents"];
            var initialInterstitialEvents = (int)parsedJson["initialInterstitialEvents"];
            var interstitialEvents = (int)parsedJson["interstitialEvents"];

            // Optional keys fall back to defaults when absent: interstitialGap 60,
            // autoBackupEvents 16, and false for interstitialOnStartup, interstitialOnExit,
            // amazonAds and leadboltAds.
            var interstitialGap = 60;
            if (parsedJson.TryGetValue("interstitialGap", out JToken? interstitialGapToken))
            {
                interstitialGap = (int)interstitialGapToken;
            }

            var interstitialOnStartup = false;
            if (parsedJson.TryGetValue("interstitialOnStartup", out JToken? interstitialOnStartupToken))
            {
                interstitialOnStartup = (bool)interstitialOnStartupToken;
            }

            var interstitialOnExit = false;
            if (parsedJson.TryGetValue("interstitialOnExit", out JToken? interstitialOnExitToken))
            {
                interstitialOnExit = (bool)interstitialOnExitToken;
            }

            var bannerAdOn = (bool)parsedJson["bannerAdOn"];
            var proUpgradeOn = (bool)parsedJson["proUpgradeOn"];

            var amazonAds = false;
            if (parsedJson.TryGetValue("amazonAds", out JToken? amazonAdsToken))
            {
                amazonAds = (bool)amazonAdsToken;
            }

            var leadboltAds = false;
            if (parsedJson.TryGetValue("leadboltAds", out JToken? leadboltAdsToken))
            {
                leadboltAds = (bool)leadboltAdsToken;
            }

            int autoBackupEvents = 16;
            if (parsedJson.TryGetValue("autoBackupEvents", out JToken? autoBackupEventsToken))
            {
                autoBackupEvents = (int)autoBackupEventsToken;
            }

            NagManager.Instance.RateEvents = rateEvents;
            NagManager.Instance.OtherAppsPromoRatio = otherAppsPromoRatio;
            NagManager.Instance.InitialSignificantEvents = initialEvents;
            NagManager.Instance.SignificantEvents = events;
            NagManager.Instance.InitialInterstitialEvents = initialInterstitialEvents;
            NagManager.Instance.InterstitialEvents = interstitialEvents;
            NagManager.Instance.InterstitialGap = interstitialGap;
            NagManager.Instance.InterstitialOnStartup = interstitialOnStartup;
            NagManager.Instance.InterstitialOnExit = interstitialOnExit;
            NagManager.Instance.IsBannerAdOn = bannerAdOn;
            NagManager.Instance.IsProUpgradeOn = proUpgradeOn;
            NagManager.Instance.AmazonAds = amazonAds;
            NagManager.Instance.LeadboltAds = leadboltAds;
            NagManager.Instance.AutoBackupEvents = autoBackupEvents;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it and control returns to them at the
        /// first await. The flag is cleared only after the request and parse have finished or
        /// failed.
        /// </summary>
        public async void _loadSettings()
        {
            if (isLoadingSettings)
            {
                return;
            }

            isLoadingSettings = true;

            try
            {
                string responseBody;

                // The SPENDINGTRACKER_SETTINGS_URL environment variable, when set, overrides both
                // built-in URLs; otherwise the debug field chooses test.json over settings.json.
                var url = Environment.GetEnvironmentVariable("SPENDINGTRACKER_SETTINGS_URL")
                          ?? (debug ? "http://settings.example/spendingtracker/android/test.json"
                                               : "http://settings.example/spendingtracker/android/settings.json");

                var client = new HttpClient();
                var response = await client.GetAsync(url);
                responseBody = await response.Content.ReadAsStringAsync();
                Utils.logDebug("Settings read successfully");

                // Parse errors are caught separately, so the log tells a malformed body apart from
                // a failed request.
                try
                {
                    var parsedJson = JObject.Parse(responseBody);
                    applySettings(parsedJson);
                }
                catch (Exception e)
                {
                    Utils.logDebug("Failed parsing json settings: " + e.ToString());
                }
            }
            catch (Exception)
            {
                Utils.logDebug("Failed reading json settings");
            }

            isLoadingSettings = false;
        }

        /// <summary>
        /// Fire-and-forget entry point: a call made while a load is running returns without doing
        /// anything.
        /// </summary>
        public static void loadSettings()
        {
            Instance._loadSettings();
        }
    }
}
