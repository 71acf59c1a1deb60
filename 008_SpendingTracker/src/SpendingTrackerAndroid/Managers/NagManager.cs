/*
 * Decides when to interrupt the user with prompts, upgrade pitches and interstitial ads, and
 * builds the dialogs that do it. Every counter, threshold and flag lives in the persistent option
 * store through Utils, so the singleton's properties are thin read/write views over string keys,
 * seeded with defaults by the private constructor on first run. Callers report activity through
 * the static userDidSignificantEvent, userDidRateEvent and appEnteredForeground entry points;
 * these bump counters, test them in ratingConditionsHaveBeenMet or
 * interstitialConditionsHaveBeenMet, and on success show a dialog and reset the counter. The
 * in-memory Nagging flag is raised while a prompt is scheduled or showing, and dismiss handlers
 * may forward a pending consent request as a ConsentMessage.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.OS;
using Android.Views.Animations;
using Android.Net;
using Android.Views;
using Android.Widget;
using Java.Util;
using SpendingTracker.Services;
using SpendingTracker.Messages;
using SpendingTracker.Utilities;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.Callbacks;
using Kotlin.Jvm.Functions;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Managers
{
    /// <summary>
    /// Sealed singleton: the constructor is private and the one instance is created by the static
    /// initializer, so all state beyond Nagging, ConsentPending and the random generator lives in
    /// the option store rather than in fields.
    /// </summary>
    public sealed class NagManager
    {
        /// <summary>
        /// Option-store key names for the rating prompt's counters and thresholds. The string
        /// values are the persisted identifiers, so changing a value orphans whatever was already
        /// saved under the old one.
        /// </summary>
        public static string kNagManagerFirstNag = "kNagManagerFirstNag";
        public static string kNagManagerSignificantEventCount = "kNagManagerSignificantEventCount";
        public static string kNagManagerInitialSigEventsTillPrompt = "kNagManagerInitialSigEventsTillPrompt";
        public static string kNagManagerSigEventsTillPrompt = "kNagManagerSigEventsTillPrompt";
        public static string kNagManagerOtherAppsPromoRatio = "kNagManagerOtherAppsPromoRatio";
        public static string kNagManagerRateEventsTillPrompt = "kNagManagerRateEventsTillPrompt";
        public static string kNagManagerRateEventCount = "kNagManagerRateEventCount";
        public static string kNagManagerRatedApp = "kNagManagerRatedApp";

        /// <summary>
        /// Option-store keys for the interstitial counters, thresholds and the per-mode on/off
        /// switches read in interstitialConditionsHaveBeenMet.
        /// </summary>
        public static string kNagManagerFirstInterstitial = "kNagManagerFirstInterstitial";
        public static string kNagManagerInterstitialEventCount = "kNagManagerInterstitialEventCount";
        public static string kNagManagerInitialInterstitialEventsTillPrompt = "kNagManagerInitialInterstitialEventsTillPrompt";
        /// <summary>
        /// The field name ends in TillPrompt but the stored key ends in EventsTillPrompt; only the
        /// string value reaches the store.
        /// </summary>
        public static string kNagManagerInterstitialTillPrompt = "kNagManagerInterstitialEventsTillPrompt";
        public static string kNagManagerInterstitialGap = "kNagManagerInterstitialGap";
        public static string kNagManagerInterstitialOnStartup = "kNagManagerInterstitialOnStartup";
        public static string kNagManagerInterstitialOnExit = "kNagManagerInterstitialOnExit";

        /// <summary>
        /// Keys for on/off feature flags that are read through Utils.optionEnabled.
        /// </summary>
        public static string kNagManagerBannerAdOn = "kNagManagerBannerAdOn";
        public static string kNagManagerProUpgradeOn = "kNagManagerProUpgradeOn";
        public static string kNagManagerAmazonAds = "kNagManagerAmazonAds";
        public static string kNagManagerLeadboltAds = "kNagManagerLeadboltAds";

        /// <summary>
        /// Keys for the auto-backup prompt: the rate-event threshold and a frequency value that
        /// only this property reads or writes here.
        /// </summary>
        public static string kNagManagerAutoBackupEvents = "kNagManagerAutoBackupEvents";
        public static string kNagManagerAutoBackupFreq = "kNagManagerAutoBackupFreq";

        /// <summary>
        /// nag() shows the What's New dialog while this flag is not enabled and then sets it.
        /// Because the flag is looked up by this exact string, a different value is a separate flag
        /// that starts out unset on every install.
        /// </summary>
        public static string WHATS_NEW_SHOWN = "whats_new_shown_6";

        /// <summary>
        /// When true, ratingConditionsHaveBeenMet and interstitialConditionsHaveBeenMet return true
        /// at once, and the increment methods log the new counts.
        /// </summary>
        private bool NAG_MANAGER_DEBUG = false;
        /// <summary>
        /// These defaults are copied into the store only when the constructor finds the first-run
        /// sentinels unset, so editing them later does not change installs that were already
        /// seeded.
        /// </summary>
        private int NAG_MANAGER_INITIAL_SIG_EVENTS_UNTIL_PROMPT = 20;
        private int NAG_MANAGER_SIG_EVENTS_UNTIL_PROMPT = 10;
        private int NAG_MANAGER_OTHER_APPS_PROMO_RATIO = 2; // 0 (never), 1 (always), 2 (50%), 3 (33%), ... 
        private int NAG_MANAGER_RATE_EVENTS_UNTIL_PROMPT = 25;
        private int NAG_MANAGER_INITIAL_INTERSTITIAL_EVENTS_UNTIL_PROMPT = 5;
        private int NAG_MANAGER_INTERSTITIAL_EVENTS_UNTIL_PROMPT = 2;
        private int NAG_MANAGER_INTERSTITIAL_GAP = 60;//in minutes

        /// <summary>
        /// The only way to reach the manager; every static entry point below goes through it.
        /// </summary>
        public static NagManager Instance { get { return instance; } }

        /// <summary>
        /// Used only by incrementSignificantEventAndNag to draw a nag view mode.
        /// </summary>
        private System.Random random = new System.Random();

        /// <summary>
        /// Static initializers run in textual order, so the string keys above already hold their
        /// values when this constructor reads and writes through them. Moving this line above the
        /// keys would hand the constructor null keys.
        /// </summary>
        private static readonly NagManager instance = new NagManager();

        /// <summary>
        /// In memory only, so it starts false on each process start. Set to true when a prompt is
        /// scheduled, and cleared when a dialog is dismissed or the activity is gone.
        /// ratingConditionsHaveBeenMet and promptToSetReminder refuse to prompt while it is set.
        /// </summary>
        public bool Nagging
        {
            get;
            set;
        }

        /// <summary>
        /// Nothing in this class sets this to true. The dismiss handlers read it and clear it after
        /// the user declines a prompt, sending one ConsentMessage, so a pending consent is
        /// forwarded at most once.
        /// </summary>
        public bool ConsentPending { get; set; }

        /// <summary>
        /// Tri-state string: null means the defaults were never seeded, "yes" means the first
        /// rating threshold applies, and "no" means the shorter repeat threshold applies.
        /// </summary>
        public string IsFirstNag
        {
            get
            {
                return (string)Utils.getOptionValueForKey(kNagManagerFirstNag, typeof(string));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerFirstNag, value);
            }
        }

        /// <summary>
        /// Same tri-state as IsFirstNag, but for interstitials; interstitialShown switches it to
        /// "no" after the first stand-alone ad.
        /// </summary>
        public string IsFirstInterstitial
        {
            get
            {
                return (string)Utils.getOptionValueForKey(kNagManagerFirstInterstitial, typeof(string));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerFirstInterstitial, value);
            }
        }

        /// <summary>
        /// Boolean flags are read through Utils.optionEnabled and written as booleans under the
        /// same key.
        /// </summary>
        public bool IsBannerAdOn
        {
            get
            {
                return Utils.optionEnabled(kNagManagerBannerAdOn);
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerBannerAdOn, value);
            }
        }

        public bool IsProUpgradeOn
        {
            get
            {
                return Utils.optionEnabled(kNagManagerProUpgradeOn);
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerProUpgradeOn, value);
            }
        }

        public bool AmazonAds
        {
            get
            {
                return Utils.optionEnabled(kNagManagerAmazonAds);
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerAmazonAds, value);
            }
        }

        public bool LeadboltAds
        {
            get
            {
                return Utils.optionEnabled(kNagManagerLeadboltAds);
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerLeadboltAds, value);
            }
        }

        /// <summary>
        /// Each int and bool getter unboxes the object from Utils.getOptionValueForKey, so the
        /// stored value must box to exactly that type or the cast throws. This count rises only in
        /// userDidRateEvent. It is compared with RateEvents in promptToRate, with AutoBackupEvents
        /// in promptToAutoBackup, and in the stand-alone interstitial check.
        /// </summary>
        public int RateEventCount
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerRateEventCount, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerRateEventCount, value);
            }
        }

        /// <summary>
        /// Raised by incrementSignificantEventCount and set back to 0 whenever a rating-style nag
        /// fires. adjustSignificantEventsForConsent may also lower it by 3.
        /// </summary>
        public int SignificantEventCount
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerSignificantEventCount, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerSignificantEventCount, value);
            }
        }

        /// <summary>
        /// Raised on every significant event and reset to 0 only when a stand-alone interstitial is
        /// shown.
        /// </summary>
        public int InterstitialEventCount
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerInterstitialEventCount, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerInterstitialEventCount, value);
            }
        }

        /// <summary>
        /// Upper bound for the random nag view mode: random.Next(ratio + 1) yields 0 through ratio
        /// inclusive.
        /// </summary>
        public int OtherAppsPromoRatio
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerOtherAppsPromoRatio, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerOtherAppsPromoRatio, value);
            }
        }

        /// <summary>
        /// Significant events needed before the first rating nag; SignificantEvents is the smaller
        /// threshold used after it.
        /// </summary>
        public int InitialSignificantEvents
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerInitialSigEventsTillPrompt, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerInitialSigEventsTillPrompt, value);
            }
        }

        public int SignificantEvents
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerSigEventsTillPrompt, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerSigEventsTillPrompt, value);
            }
        }

        /// <summary>
        /// Interstitial thresholds that mirror the rating ones: the initial value applies until the
        /// first stand-alone ad, and the other value applies afterwards.
        /// </summary>
        public int InitialInterstitialEvents
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerInitialInterstitialEventsTillPrompt, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerInitialInterstitialEventsTillPrompt, value);
            }
        }

        public int InterstitialEvents
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerInterstitialTillPrompt, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerInterstitialTillPrompt, value);
            }
        }

        /// <summary>
        /// Minimum number of minutes between interstitials. A negative value makes
        /// interstitialGapHasExpired always false, which blocks every interstitial mode.
        /// </summary>
        public int InterstitialGap
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerInterstitialGap, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerInterstitialGap, value);
            }
        }

        /// <summary>
        /// interstitialConditionsHaveBeenMet reads this key through Utils.optionEnabled rather than
        /// through this property. The key is the same either way.
        /// </summary>
        public bool InterstitialOnStartup
        {
            get
            {
                return (bool)Utils.getOptionValueForKey(kNagManagerInterstitialOnStartup, typeof(bool));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerInterstitialOnStartup, value);
            }
        }

        public bool InterstitialOnExit
        {
            get
            {
                return (bool)Utils.getOptionValueForKey(kNagManagerInterstitialOnExit, typeof(bool));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerInterstitialOnExit, value);
            }
        }

        /// <summary>
        /// Rate events needed before promptToRate will show its dialog.
        /// </summary>
        public int RateEvents
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerRateEventsTillPrompt, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerRateEventsTillPrompt, value);
            }
        }

        /// <summary>
        /// Set to true by any dismissal of the rate dialog, whichever button was used; promptToRate
        /// never prompts again once it is set.
        /// </summary>
        public bool RatedApp
        {
            get
            {
                return (bool)Utils.getOptionValueForKey(kNagManagerRatedApp, typeof(bool));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerRatedApp, value);
            }
        }

        /// <summary>
        /// Rate-event threshold for promptToAutoBackup. The constructor treats 0 as unset and
        /// replaces it with 16.
        /// </summary>
        public int AutoBackupEvents
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerAutoBackupEvents, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerAutoBackupEvents, value);
            }
        }

        public int AutoBackupFreq
        {
            get
            {
                return (int)Utils.getOptionValueForKey(kNagManagerAutoBackupFreq, typeof(int));
            }
            set
            {
                Utils.setOptionValueForKey(kNagManagerAutoBackupFreq, value);
            }
        }

        /// <summary>
        /// First-run seeding. Each block is guarded by its own sentinel, so the rating defaults and
        /// the interstitial defaults are written independently, each only once per install.
        /// </summary>
        private NagManager()
        {
            //Call the first time
            if (this.IsFirstNag == null)
            {
                // Writing the sentinel makes later constructions skip this block. It also selects
                // the initial threshold in ratingConditionsHaveBeenMet.
                this.IsFirstNag = "yes";
                this.OtherAppsPromoRatio = this.NAG_MANAGER_OTHER_APPS_PROMO_RATIO;
                this.InitialSignificantEvents = this.NAG_MANAGER_INITIAL_SIG_EVENTS_UNTIL_PROMPT;
                this.SignificantEvents = this.NAG_MANAGER_SIG_EVENTS_UNTIL_PROMPT;
                this.RateEvents = this.NAG_MANAGER_RATE_EVENTS_UNTIL_PROMPT;
            }

            if (this.IsFirstInterstitial == null)
            {
                this.IsFirstInterstitial = "yes";
                this.IsBannerAdOn = true;
                this.InitialInterstitialEvents = this.NAG_MANAGER_INITIAL_INTERSTITIAL_EVENTS_UNTIL_PROMPT;
                this.InterstitialEvents = this.NAG_MANAGER_INTERSTITIAL_EVENTS_UNTIL_PROMPT;
                this.InterstitialGap = this.NAG_MANAGER_INTERSTITIAL_GAP;
                // Stores false.
                this.IsProUpgradeOn = (1 == 0);
            }

            // Runs on every construction, so a stored 0 can never persist; any nonzero value is
            // left untouched.
            if (this.AutoBackupEvents == 0)
            {
                this.AutoBackupEvents = 16;
            }
        }
        /// <summary>
        /// Gate for the rating-style nag. It returns false while another prompt is up or when the
        /// pro-upgrade option is enabled; otherwise it compares the significant-event count with
        /// the initial or the repeat threshold. With the defaults, the first nag needs 20 events,
        /// and after a nag resets the count it takes another 10.
        /// </summary>
        public bool ratingConditionsHaveBeenMet()
        {
            if (this.Nagging)
            {
                return false;
            }
            if (this.NAG_MANAGER_DEBUG)
            {
                return true;
            }
            if (Utils.optionEnabled("com.telririx.spendingtracker.pro_upgrade"))
            {
                return false;
            }
            // Example: first nag with threshold 20: a count of 19 gives false and a count of 20
            // gives true.
            bool firstNag = this.IsFirstNag == "yes";
            int sigEventCount = this.SignificantEventCount;
            if (firstNag)
            {
                if (sigEventCount < this.InitialSignificantEvents)
                {
                    return false;
                }
            }
            else
            {
                if (sigEventCount < this.SignificantEvents)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each mode applies its own conditions first, and then every mode except the default one
        /// must also clear the time gap. A mode that fails its own checks returns false before the
        /// gap is looked at.
        /// </summary>
        public bool interstitialConditionsHaveBeenMet(InterstitialMode mode)
        {
            if (this.NAG_MANAGER_DEBUG)
            {
                return true;
            }

            // A global switch in Utils comes first, so no mode shows an ad while it is off.
            if (!Utils.showInterstitialAds())
            {
                return false;
            }
             
            switch (mode)
            {
                case InterstitialMode.StandAlone:
                {
                    // Skips the ad when the next rate event would hit RateEvents exactly. With the
                    // default of 25 and a count of 24, 24 + 1 == 25 returns false; with a count of
                    // 25 this check passes.
                    if (this.RateEventCount + 1 == this.RateEvents)
                    {
                        return false;
                    }
                    bool firstInterstitial = this.IsFirstInterstitial == "yes";
                    // Adds 1 to count the event that is being handled now. With an initial
                    // threshold of 5 and a stored count of 4, 5 is not below 5, so the check goes
                    // on to the gap test.
                    int intEventCount = this.InterstitialEventCount + 1;
                    if (firstInterstitial)
                    {
                        if (intEventCount < this.InitialInterstitialEvents)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (intEventCount < this.InterstitialEvents)
                        {
                            return false;
                        }
                    }
                    break;
                }
                case InterstitialMode.Startup:
                {
                    // No startup ad is shown while the passcode option is enabled, whatever the
                    // startup switch says.
                    if (Utils.optionEnabled("passcode_pref"))
                    {
                        return false;
                    }
                    if (!Utils.optionEnabled(NagManager.kNagManagerInterstitialOnStartup))
                    {
                        return false;
                    }
                    break;
                }
                case InterstitialMode.Exit:
                {
                    if (!Utils.optionEnabled(NagManager.kNagManagerInterstitialOnExit))
                    {
                        return false;
                    }
                    break;
                }
                // Any other mode value means "any of the three": it recurses once per concrete
                // mode and returns true if one passes. Each of those calls does its own gap check,
                // so this branch skips the one below.
                default:
                {
                    if (this.interstitialConditionsHaveBeenMet(InterstitialMode.StandAlone)
                        || this.interstitialConditionsHaveBeenMet(InterstitialMode.Startup)
                        || this.interstitialConditionsHaveBeenMet(InterstitialMode.Exit))
                    {
                        return true;
                    }
                    return false;
                }
            }
            // A shared gap for all concrete modes, so an ad in one mode delays ads in the others.
            if (this.interstitialGapHasExpired())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read, increment and write back; each call is one store read and one store write.
        /// </summary>
        public void incrementSignificantEventCount()
        {
            int sigEventCount = this.SignificantEventCount;
            sigEventCount++;
            this.SignificantEventCount = sigEventCount;
            if (this.NAG_MANAGER_DEBUG)
            {
                Utils.logDebug("NAG_MANAGER Significant event count: " + sigEventCount);
            }
        }
        public void incrementInterstitialEventCount()
        {
            this.InterstitialEventCount = this.InterstitialEventCount + 1;
            if (this.NAG_MANAGER_DEBUG)
            {
                Utils.logDebug("NAG_MANAGER InterstitialEventCount event count: " + this.InterstitialEventCount);
            }
        }
        /// <summary>
        /// Minutes since the tick value saved by interstitialShown. Example: last ad 45 minutes ago
        /// with a 60-minute gap gives 45 &lt; 60 and returns false; at 60 or more it returns true.
        /// Seconds are cut to whole minutes by integer division.
        /// </summary>
        public bool interstitialGapHasExpired()
        {
            long lastInterstitial = (long)Utils.getOptionValueForKey("last_interstitial", typeof(long));
            // The saved value is DateTime.Now.Ticks, so it is rebuilt as local-time ticks. A
            // stored 0 becomes year 1, which makes the gap expired.
            DateTime then = new DateTime(lastInterstitial);
            long diff = (long)DateTime.Now.Subtract(then).TotalSeconds;
            long minsBetween = diff / 60;
            int minAllowed = this.InterstitialGap;
            if (minAllowed >= 0 && minsBetween >= minAllowed)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Must be called after an ad is actually shown. Every mode stamps the time, which restarts
        /// the shared gap, but only stand-alone ads reset the event count and move to the repeat
        /// threshold.
        /// </summary>
        public void interstitialShown(InterstitialMode mode)
        {
            if (mode == InterstitialMode.StandAlone)
            {
                this.IsFirstInterstitial = "no";
                this.InterstitialEventCount = 0;
            }
            Utils.setOptionValueForKey("last_interstitial", DateTime.Now.Ticks);
        }


        /// <summary>
        /// Plain pass-through, so callers get the same result as interstitialConditionsHaveBeenMet
        /// with the same mode.
        /// </summary>
        public bool showInterstitial(InterstitialMode mode)
        {
            return this.interstitialConditionsHaveBeenMet(mode);
        }
        
        /// <summary>
        /// Sets Nagging before any work so that concurrent rating checks back off. It then hops to
        /// a worker thread and posts the dialog to the UI thread. async void means callers cannot
        /// await or observe failures. The dialog itself receives closeAction.
        /// </summary>
        public async void showNagView(int nagViewMode, System.Action closeAction = null)
        {
            this.Nagging = true;
            await Task.Run(() => {

                // The current activity can be null, for example between screens. The flag is
                // cleared here because no dialog will be shown.
                if (SpendingTrackerApp.Instance.CurrentActivity == null)
                {
                    this.Nagging = false;
                    return;
                }
                SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() => {
                    // Checked again because the activity may have gone away between posting and
                    // running on the UI thread.
                    if(SpendingTrackerApp.Instance.CurrentActivity == null)
                    {
                        this.Nagging = false;
                        return;
                    }
                    Dialog dialog = new Dialog(SpendingTrackerApp.Instance.CurrentActivity);
                dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                var view = new SpendingTracker.Views.ProUpgrade(
                    SpendingTrackerApp.Instance.CurrentActivity, 
                    dialog, 
                    closeAction
                    );
                Animation hyperspaceJump = AnimationUtils.LoadAnimation(
                    SpendingTrackerApp.Instance.CurrentActivity, 
                    SpendingTracker.Resource.Animation.hyperspace_jump);
                view.StartAnimation(hyperspaceJump);

                int width = Utils.getDeviceWidth(SpendingTrackerApp.Instance.CurrentActivity);
                int height = Utils.getDeviceHeight(SpendingTrackerApp.Instance.CurrentActivity);
                // Converts pixels to density-independent units. Example: 1080 x 2160 px at density
                // 3 gives 360 x 720 dp, so viewW = 360 and viewH = 440; a 320 dp-wide screen gets
                // 320.
                float density = Android.Content.Res.Resources.System.DisplayMetrics.Density;
                float deviceWidth = width / density;
                float deviceHeight = height / density;
                int viewW = deviceWidth >= 360 ? 360 : 320;
                int viewH = deviceHeight >= 640 ? 440 : 400;

                View viewpager = view.FindViewById(SpendingTracker.Resource.Id.viewPager);
                // On wide screens the inner pager is widened by 20 dp to use the extra space in
                // the 360-dp layout.
                if(viewW > 320)
                {
                    ViewGroup.LayoutParams layoutParams = viewpager.LayoutParameters;
                    layoutParams.Width = layoutParams.Width + Utils.getDP(20);
                    viewpager.LayoutParameters = layoutParams;
                }
                // The dialog content is 20 dp narrower than the chosen width. The height is not
                // reduced, unlike the other dialogs here.
                FrameLayout.LayoutParams lp = new FrameLayout.LayoutParams(
                    Utils.getDP(viewW) - Utils.getDP(20), 
                    Utils.getDP(viewH), GravityFlags.Center);
                lp.SetMargins(0, Utils.getDP(0), 0, 0);
                dialog.SetContentView(view, lp);
                // Not cancelable, so back or outside taps do nothing. The view receives the
                // dialog, which suggests it handles its own closing.
                dialog.SetCancelable(false);
                dialog.Show();
                });

                return;
            });
        }

        /// <summary>
        /// Runs directly on the calling thread with no null check and no Nagging update. The caller
        /// must be on the UI thread with a live current activity, because Android dialogs need
        /// both.
        /// </summary>
        public void showConsent()
        {
            Dialog dialog = new Dialog(SpendingTrackerApp.Instance.CurrentActivity);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            var view = new SpendingTracker.Views.Consent(SpendingTrackerApp.Instance.CurrentActivity, dialog);
            Animation hyperspaceJump = AnimationUtils.LoadAnimation(
                SpendingTrackerApp.Instance.CurrentActivity,
                SpendingTracker.Resource.Animation.hyperspace_jump);
            view.StartAnimation(hyperspaceJump);

            FrameLayout.LayoutParams lp = null;

            lp = new FrameLayout.LayoutParams(
                Utils.getDP(360) - Utils.getDP(20),
                Utils.getDP(525) - Utils.getDP(20), GravityFlags.Center);
            lp.SetMargins(0, Utils.getDP(0), 0, 0);
            dialog.SetContentView(view, lp);
            dialog.SetCancelable(false);
            dialog.Show();
        }

        /// <summary>
        /// Moves the significant-event count 3 back when it is already within 3 of the active
        /// threshold. Since &amp;&amp; binds tighter than ||, each threshold is tested only for its
        /// own phase. Example: first nag with threshold 20: a count of 19 (&gt; 17) becomes 16,
        /// while 17 is left as it is.
        /// </summary>
        public void adjustSignificantEventsForConsent()
        {
            bool firstNag = this.IsFirstNag == "yes";
            int sigEventCount = this.SignificantEventCount;
            if (firstNag && sigEventCount > this.InitialSignificantEvents - 3
                || !firstNag && sigEventCount > this.SignificantEvents - 3)
            {
                this.SignificantEventCount = sigEventCount - 3;
            }
        }

        /// <summary>
        /// Same worker-thread then UI-thread flow as showNagView, with a fixed 300 x 280 dp dialog
        /// and no extra width adjustment.
        /// </summary>
        public async void showWhatsNew()
        {
            this.Nagging = true;
            await Task.Run(() => {

                if (SpendingTrackerApp.Instance.CurrentActivity == null)
                {
                    this.Nagging = false;
                    return;
                }
                SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() => {
                    if (SpendingTrackerApp.Instance.CurrentActivity == null)
                    {
                        this.Nagging = false;
                        return;
                    }
                    Dialog dialog = new Dialog(SpendingTrackerApp.Instance.CurrentActivity);
                    dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                    var view = new SpendingTracker.Views.WhatsNew(
                        SpendingTrackerApp.Instance.CurrentActivity, dialog);
                    Animation hyperspaceJump = AnimationUtils.LoadAnimation(SpendingTrackerApp.Instance.CurrentActivity,
                        SpendingTracker.Resource.Animation.hyperspace_jump);
                    view.StartAnimation(hyperspaceJump);

                    FrameLayout.LayoutParams lp = null;

                    lp = new FrameLayout.LayoutParams(
                        Utils.getDP(320) - Utils.getDP(20),
                        Utils.getDP(300) - Utils.getDP(20), GravityFlags.Center);
                    lp.SetMargins(0, Utils.getDP(0), 0, 0);
                    dialog.SetContentView(view, lp);
                    dialog.SetCancelable(false);
                    dialog.Show();
                });

                return;
            });
        }

        /// <summary>
        /// Same flow as showWhatsNew, with a 300 x 360 dp dialog.
        /// </summary>
        public async void showFacebookLike()
        {
            this.Nagging = true;
            await Task.Run(() => {

                if (SpendingTrackerApp.Instance.CurrentActivity == null)
                {
                    this.Nagging = false;
                    return;
                }
                SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() => {
                    if (SpendingTrackerApp.Instance.CurrentActivity == null)
                    {
                        this.Nagging = false;
                        return;
                    }
                    Dialog dialog = new Dialog(SpendingTrackerApp.Instance.CurrentActivity);
                    dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                    var view = new SpendingTracker.Views.FacebookLike(
                        SpendingTrackerApp.Instance.CurrentActivity, dialog);
                    Animation hyperspaceJump = AnimationUtils.LoadAnimation(SpendingTrackerApp.Instance.CurrentActivity,
                        SpendingTracker.Resource.Animation.hyperspace_jump);
                    view.StartAnimation(hyperspaceJump);

                    FrameLayout.LayoutParams lp = null;

                    lp = new FrameLayout.LayoutParams(
                        Utils.getDP(320) - Utils.getDP(20),
                        Utils.getDP(380) - Utils.getDP(20), GravityFlags.Center);
                    lp.SetMargins(0, Utils.getDP(0), 0, 0);
                    dialog.SetContentView(view, lp);
                    dialog.SetCancelable(false);
                    dialog.Show();
                });

                return;
            });
        }

        /// <summary>
        /// Unlike showNagViewNow, there is no internet check here.
        /// </summary>
        public void manualNag(int nagViewMode)
        {
            this.showNagView(nagViewMode);
        }

        /// <summary>
        /// Shows the upgrade view only when Utils.hasInternet() is true. The result only says the
        /// dialog was scheduled; the activity checks inside showNagView can still drop it.
        /// </summary>
        public static bool showNagViewNow(int nagViewMode, System.Action closeAction = null)
        {
            bool success = false;
            if (Utils.hasInternet())
            {
                Instance.showNagView(nagViewMode, closeAction);
                success = true;
            }
            return success;
        }
        
        /// <summary>
        /// Foreground check. The What's New dialog wins once per flag value. Otherwise, when the
        /// rating conditions are met and there is internet, the Facebook-like dialog is shown the
        /// first time, and on every qualifying call the counter is reset and the repeat threshold
        /// is switched on, even if no dialog is shown.
        /// </summary>
        public void nag()
        {
            if (!Utils.optionEnabled(WHATS_NEW_SHOWN))
            {
                Utils.setOptionValueForKey(WHATS_NEW_SHOWN, true);
                this.showWhatsNew();
            }
            else if (this.ratingConditionsHaveBeenMet() && Utils.hasInternet())
            {
                if (!Utils.optionEnabled("facebook_like_shown"))
                {
                    Utils.setOptionValueForKey("facebook_like_shown", true);
                    this.showFacebookLike();
                }
                // Written straight through the key, which has the same effect as setting
                // IsFirstNag to "no".
                Utils.setOptionValueForKey(kNagManagerFirstNag, "no");
                this.SignificantEventCount = 0;
            }
        }

        /// <summary>
        /// Counts the event first, so the event that reaches the threshold is the one that can
        /// trigger the nag. The counters are reset right after showNagView returns, without waiting
        /// for the dialog.
        /// </summary>
        public void incrementSignificantEventAndNag(bool canNag)
        {
            this.incrementSignificantEventCount();
            if (canNag && this.ratingConditionsHaveBeenMet() && Utils.hasInternet())
            {
                // Example: with a ratio of 2, Next(3) returns 0, 1 or 2 with equal odds.
                int nagViewMode = random.Next(this.OtherAppsPromoRatio + 1); // 0 (never), 1 (always), 2 (50%), 3 (33%), ...
                if (this.NAG_MANAGER_DEBUG)
                {
                    Utils.logDebug("Nag view mode: " + nagViewMode);
                }
                this.showNagView(nagViewMode);
                Utils.setOptionValueForKey(kNagManagerFirstNag, "no");
                this.SignificantEventCount = 0;
            }
        }

        /// <summary>
        /// Foreground entry point: calls nag() on the singleton.
        /// </summary>
        public static void appEnteredForeground(bool canNag)
        {
            Instance.nag();
        }

        /// <summary>
        /// One significant event moves both counters. The interstitial count is raised even when
        /// canNag is false.
        /// </summary>
        public static void userDidSignificantEvent(bool canNag) //canNag is false for part of the app where nagging is not allowed
        {
            Instance.incrementSignificantEventAndNag(canNag);
            Instance.incrementInterstitialEventCount();
        }

        /// <summary>
        /// Only counts the event. promptToRate, promptToAutoBackup and the interstitial check read
        /// the total later.
        /// </summary>
        public static void userDidRateEvent()
        {
            Instance.RateEventCount = Instance.RateEventCount + 1; 
        }

        /// <summary>
        /// Shows a two-button dialog naming the locked feature. "Learn More" opens the upgrade view
        /// through showNagViewNow, which needs internet, and "Cancel" only closes the dialog.
        /// </summary>
        public static void persuadeToUpgrade(string upgradeFeature)
        {
            string message = string.Format(
                "To {0} you need to upgrade to the 'Pro' version of Spending Tracker."
                , upgradeFeature);
            new MaterialDialog(SpendingTrackerApp.Instance.CurrentActivity, MaterialDialog.DEFAULT_BEHAVIOR)
                .Title(null, "Please Upgrade")
                .Message(null, message, null)
                .NegativeButton(null, "Cancel", null)
                .PositiveButton(null, "Learn More", new SpendingTracker.Views.SimpleDialogCallback(() =>
                {
                    showNagViewNow(0);
                }))
                .Show();
        }

        /// <summary>
        /// Format string for the store's package-details URI; {0} is filled with this app's package
        /// name.
        /// </summary>
        private static string GOOGLE_PLAY_TARGET_URI = "market://details?id={0}";

        /// <summary>
        /// Shows the rate dialog once the rate-event threshold is reached and the app was not
        /// rated. It first asks the package manager whether any activity can open the store URI,
        /// and if none can, it returns false and shows no dialog.
        /// </summary>
        public bool promptToRate()
        {
            bool success = false;
            if (!this.RatedApp &&
                this.RateEventCount >= this.RateEvents)
            {
                string packageName = Android.App.Application.Context.PackageName;
                string targetUri = string.Format(GOOGLE_PLAY_TARGET_URI, packageName);
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(targetUri));

                IList<ResolveInfo> resolveInfo = null;
                // API 33 (Tiramisu) added the ResolveInfoFlags overload of QueryIntentActivities.
                // Older versions take the plain int flags.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Tiramisu)
                {
                    resolveInfo = Android.App.Application.Context.PackageManager.QueryIntentActivities(intent,
                        PackageManager.ResolveInfoFlags.Of(0));
                }
                else
                {
                    resolveInfo = Android.App.Application.Context.PackageManager.QueryIntentActivities(intent,
                        0);
                }
                if (resolveInfo.Count > 0)
                {
                    success = this.showRateDialog(intent);
                }
            }
            return success;
        }

        /// <summary>
        /// One-time auto-backup suggestion. It needs enough rate events, internet and a current
        /// activity, and it is skipped when auto backup is already enabled or its hint was already
        /// shown.
        /// </summary>
        public bool promptToAutoBackup()
        {
            if (this.RateEventCount < this.AutoBackupEvents
                || !Utils.hasInternet()
                || SpendingTrackerApp.Instance.CurrentActivity == null)
            {
                return false;
            }
            if (Utils.optionEnabled("auto_backup_pref")
                || Views.HintHandler.Instance.hintShown("hint_auto_backup"))
            {
                return false;
            }

            // The hint is marked before the dialog is posted, so the prompt is used up even if the
            // UI-thread callback finds no activity.
            Utils.setOptionValueForKey("hint_auto_backup", true);
            // Captured by the button and dismiss lambdas. Only Cancel sets it, so a consent
            // request is forwarded only after the user declines.
            bool showConsent = false;
            this.Nagging = true;
            SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() =>
            {
                if (SpendingTrackerApp.Instance.CurrentActivity == null)
                {
                    this.Nagging = false;
                    return;
                }
                var dialog = new MaterialDialog(SpendingTrackerApp.Instance.CurrentActivity, MaterialDialog.DEFAULT_BEHAVIOR)
                    .Title(null, "Info")
                    .Message(null, "Now you have entered some transactions, you will want to keep them safe.\n\nThe easy way to do this is by turning on Auto Backup.", null)
                    .PositiveButton(null, "Auto Backup", new SpendingTracker.Views.SimpleDialogCallback(() =>
                    {
                        Intent intent = new Intent(SpendingTrackerApp.Instance.CurrentActivity, typeof(SpendingTracker.Views.AutoBackupActivity));
                        SpendingTrackerApp.Instance.CurrentActivity.StartActivity(intent);

                    }))
                    .NegativeButton(null, "Cancel", new SpendingTracker.Views.SimpleDialogCallback(() =>
                    {
                        ViewModelLocator.AlertService.showAsync("Auto Backup is available in the Settings if you decide to turn it on later.", AlertType.Info);
                        showConsent = true;
                    }));
                // Runs on any dismissal, whatever button closed the dialog. It clears Nagging and
                // forwards a pending consent request at most once.
                DialogCallbackExtKt.OnDismiss(dialog, new SpendingTracker.Views.DialogDismissListener(() =>
                {
                    this.Nagging = false;
                    if(showConsent && Instance.ConsentPending)
                    {
                        Instance.ConsentPending = false;
                        Messenger.Default.Send(new ConsentMessage());
                    }
                }));
                dialog.Show();
            });
            // True means the dialog was posted, not that it appeared.
            return true;
        }

		/// <summary>
		/// Suggests a reminder on Android 13 (Tiramisu) and later, where posting notifications
		/// needs a runtime permission. It is skipped while another prompt is up, after its hint was
		/// shown, or before the primary hints have all been shown.
		/// </summary>
		public bool promptToSetReminder()
        {
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Tiramisu)
            {
                return false;
            }
            if (this.Nagging
                || SpendingTracker.Views.HintHandler.Instance.hintShown("hint_set_reminders")
                || SpendingTrackerApp.Instance.CurrentActivity == null
                || !SpendingTracker.Views.HintHandler.arePrimaryHintsShown())
            {
                return false;
            }

            
            // No prompt once the permission is granted, when the system wants a rationale, or when
            // the option records two requests already.
            if(ContextCompat.CheckSelfPermission(SpendingTrackerApp.Instance.CurrentActivity, Manifest.Permission.PostNotifications) == Permission.Granted 
                || ActivityCompat.ShouldShowRequestPermissionRationale(SpendingTrackerApp.Instance.CurrentActivity, Manifest.Permission.PostNotifications) //false after first request denied
                || Utils.optionEnabled("notification_permission_requested_twice"))
            {
                return false;
            }

            //only after three days since first install
            {
                var context = SpendingTrackerApp.Instance.CurrentActivity;
                PackageInfo info = context.PackageManager.GetPackageInfo(context.PackageName, PackageManager.PackageInfoFlags.Of(0));
                long installed = info.FirstInstallTime;
                var now = Java.Lang.JavaSystem.CurrentTimeMillis();
                // Whole days since first install, using integer division. Example: 250,000,000 ms
                // is 250,000 s, 4,166 min and 69 h, which gives 2 days, so the prompt waits.
                long daysInstalled = ((now - installed) / 1000 / 60 / 60 / 24);
                if (daysInstalled < 3)
                {
                    return false;
                }
            }
            
            bool showConsent = false;
            this.Nagging = true;
            SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() =>
            {
                if (SpendingTrackerApp.Instance.CurrentActivity == null)
                {
                    this.Nagging = false;
                    return;
                }
                // Unlike promptToAutoBackup, the hint is marked only once the dialog is about to
                // be built, so a missing activity leaves the prompt available for later.
                Utils.setOptionValueForKey("hint_set_reminders", true);
                var dialog = new MaterialDialog(SpendingTrackerApp.Instance.CurrentActivity, MaterialDialog.DEFAULT_BEHAVIOR)
                    .Title(null, "Info")
                    .Message(null, "To make it easy to remember to enter your transactions, would you like to set an automatic reminder?", null)
                    .PositiveButton(null, "Set Reminder", new SpendingTracker.Views.SimpleDialogCallback(() =>
                    {
                        Intent intent = new Intent(SpendingTrackerApp.Instance.CurrentActivity, typeof(SpendingTracker.Views.RemindersActivity));
                        SpendingTrackerApp.Instance.CurrentActivity.StartActivity(intent);
                    }))
                    .NegativeButton(null, "Cancel", new SpendingTracker.Views.SimpleDialogCallback(() =>
                    {
                        ViewModelLocator.AlertService.showAsync("Reminders are available in the Settings if you decide to turn them on later.", AlertType.Info);
                        showConsent = true;
                    }));
                DialogCallbackExtKt.OnDismiss(dialog, new SpendingTracker.Views.DialogDismissListener(() =>
                {
                    this.Nagging = false;
                    if (showConsent && Instance.ConsentPending)
                    {
                        Instance.ConsentPending = false;
                        Messenger.Default.Send(new ConsentMessage());
                    }
                }));
                dialog.Show();
            });
            return true;
        }

        /// <summary>
        /// Builds the rate dialog on the UI thread. "Rate It Now" opens the store intent that
        /// promptToRate already checked, "Provide Feedback" drafts an email, and "No, thanks" marks
        /// the answer as declined so consent can follow.
        /// </summary>
        private bool showRateDialog(Intent intent)
        {
            if (SpendingTrackerApp.Instance.CurrentActivity == null)
            {
                return false;
            }

            bool showConsent = false;
            this.Nagging = true;
            SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() => { 
            if (SpendingTrackerApp.Instance.CurrentActivity == null)
            {
                this.Nagging = false;
                return;
            }
            var dialog = new MaterialDialog(SpendingTrackerApp.Instance.CurrentActivity, MaterialDialog.DEFAULT_BEHAVIOR)
                .Title(null, "Query")
                .Message(null, "If you enjoy using Spending Tracker, would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support.", null)
                .PositiveButton(null, "Rate It Now", new SpendingTracker.Views.SimpleDialogCallback(() => {
                    SpendingTrackerApp.Instance.CurrentActivity.StartActivity(intent);
                }))
                .NeutralButton(null, "Provide Feedback", new SpendingTracker.Views.SimpleDialogCallback(() =>
                {
                    // Drafts an email carrying make, model, app version, OS release and region so
                    // the feedback arrives with device details.
                    Intent messageIntent = new Intent(Intent.ActionSend);
                    messageIntent.SetType("message/rfc822");
                    messageIntent.PutExtra(Intent.ExtraEmail,
                        new String[] { "support@feedback.example" });
                    string subject = "Spending Tracker Android Feedback";
                    subject += " - Priority";
                    messageIntent.PutExtra(Intent.ExtraSubject, subject);
                    string make = Android.OS.Build.Manufacturer;
                    string model = Android.OS.Build.Model;
                    var info = Android.App.Application.Context.PackageManager
                        .GetPackageInfo(Android.App.Application.Context.PackageName, 0);
                    string version = info.VersionName;
                    string os = Android.OS.Build.VERSION.Release;
                    string region = Locale.Default.DisplayCountry;
                    var msg = String.Format("\n\n Make: {0},\n Model: {1},\n Version: {2},\n OS: {3},\n Region: {4}\n\n", 
                    make, model, version, os, region);
                    messageIntent.PutExtra(Intent.ExtraText, msg.ToString());
                    // With no email client, the chooser launch throws ActivityNotFoundException,
                    // which is turned into a short toast.
                    try
                    {
                        SpendingTrackerApp.Instance.CurrentActivity.StartActivity(
                        Intent.CreateChooser(messageIntent, "Send mail..."));
                    }
                    catch (Android.Content.ActivityNotFoundException)
                    {
                        Toast.MakeText(SpendingTrackerApp.Instance.CurrentActivity, 
                            "There are no email clients installed.", 
                            ToastLength.Short).Show();
                    } 
                }))
                .NegativeButton(null, "No, thanks", new SpendingTracker.Views.SimpleDialogCallback(() => {
                    showConsent = true;
                }));
            // Any dismissal sets RatedApp, so even feedback or "No, thanks" ends future rate
            // prompts.
            DialogCallbackExtKt.OnDismiss(dialog, new SpendingTracker.Views.DialogDismissListener(() =>
            {
                this.RatedApp = true;
                this.Nagging = false;
                if (showConsent && Instance.ConsentPending)
                {
                    Instance.ConsentPending = false;
                    Messenger.Default.Send(new ConsentMessage());
                }
            }));
            dialog.Show();
            });
            return true;
        }

    }
}
