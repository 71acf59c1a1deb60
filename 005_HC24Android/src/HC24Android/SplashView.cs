/*
 * Shows an animated splash screen while the app signs in in the background. OnCreate records
 * whether Play Services are available and subscribes to VersionNotAllowedMessage. It then starts
 * the frame animation and stores the version, the locale and the push-related intent extras in
 * LocalSettings. It also starts a background task that registers for push and awaits
 * SplashViewModel.LoginAsync. When login ends, HandleResult runs on the UI thread; only on failure
 * does it stop the animation and show a network error dialog whose button retries login. A
 * version-not-allowed message instead shows an upgrade alert, and both of its buttons end the
 * process.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModel;
using HC24Android.PushNotifications;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using Java.Util;

namespace HC24Android
{
    [Activity(
       Label = "GALSAZA",
       NoHistory = true,
       MainLauncher = true,
       ScreenOrientation = ScreenOrientation.Portrait
       )]
    public class SplashView : MvxActivity
    {
        /// <summary>
        /// Built on the first failed login in HandleResult and reused on every later failure.
        /// </summary>
        private Dialog _networkErrorDialog;
        /// <summary>
        /// Runs from OnCreate until login fails or the upgrade alert appears.
        /// </summary>
        private AnimationDrawable _frameAnimation;
        private SplashViewModel _viewModel;
        /// <summary>
        /// The MvvmCross messenger holds subscriptions weakly by default, so this token has to stay
        /// referenced for CreateUpgradeAlert to keep receiving messages.
        /// </summary>
        private MvxSubscriptionToken _versionNotAllowedToken;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // This flag is set on the FcmSender singleton before the background task below calls
            // FcmSender.Instance.RegisterPush.
            FcmSender.Instance.IsPlayServicesAvailable = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this) == ConnectionResult.Success;
            // The subscription delivers on the main thread because CreateUpgradeAlert touches
            // views. It is made before the login task starts, so it is in place whenever login
            // runs.
            _versionNotAllowedToken =
                IocHelper.Resolve<IMvxMessenger>().SubscribeOnMainThread<VersionNotAllowedMessage>(CreateUpgradeAlert);


            SetContentView(Resource.Layout.SplashView);

            _viewModel = (SplashViewModel)ViewModel;

            ActionBar.Hide();

            var imgSplash = FindViewById<ImageView>(Resource.Id.imgSplash);
            imgSplash.SetBackgroundResource(Resource.Drawable.splash_frame_animation);
            // After SetBackgroundResource, the view's Background is the drawable built from
            // splash_frame_animation, so that resource must be an animation drawable for this cast
            // to work.
            _frameAnimation = (AnimationDrawable)imgSplash.Background;
            _frameAnimation.Start();

            SetVersion();

            // The task is started and not awaited. OnCreate carries on at once while registration
            // and login run on a thread-pool thread.
            Task.Run(async () =>
            {
                RegisterPush();
                await HandleLoginTaskResultAsync();
            });

            GoogleAnalyticsTracker.NotifyViewAppeared("Splash", this);

            // An empty culture name, as with the invariant culture, falls back to en-US.
            if (!string.IsNullOrEmpty(CultureInfo.CurrentUICulture.Name))
            {
                LocalSettings.DateUserLocale = CultureInfo.CurrentUICulture.Name;
            }
            else
            {
                LocalSettings.DateUserLocale = "en-US";
            }
            // These extras come from a launch intent such as a push notification. Missing extras
            // read as false, null or 0.
            LocalSettings.IsFromPush = Intent.GetBooleanExtra("Push", false);
            LocalSettings.IsCalvingDistressAlert = Intent.GetBooleanExtra("IsCalvingDistressAlert", false);
            // A calving-distress launch writes only the cow fields, and any other launch writes
            // only the group fields and the rumination flag. The set that is not written keeps
            // whatever value it already had.
            if (LocalSettings.IsCalvingDistressAlert)
            {
                LocalSettings.PushCowNumber = Intent.GetStringExtra("CowNumber");
                LocalSettings.PushCowId = Intent.GetIntExtra("CowId", 0);
            }
            else
            {
                LocalSettings.PushGroupName = Intent.GetStringExtra("GroupName");
                LocalSettings.PushGroupId = Intent.GetIntExtra("GroupId", 0);
                LocalSettings.IsRuminationAlert = Intent.GetBooleanExtra("IsRuminationAlert", false);
            }
        }

        /// <summary>
        /// Writes VersionName only when CheckIfDifferentVersion reports that the installed version
        /// name differs from the stored one.
        /// </summary>
        private void SetVersion()
        {
            var version = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
            if (LocalSettings.CheckIfDifferentVersion(version))
            {
                LocalSettings.VersionName = version;
            }
        }

        /// <summary>
        /// Shows the upgrade alert with Upgrade and Cancel buttons. Upgrade opens the app's store
        /// listing; both choices then finish the activity and kill the process, so the app cannot
        /// continue past the version block.
        /// </summary>
        private void CreateUpgradeAlert(VersionNotAllowedMessage message)
        {
            _frameAnimation.Stop();
            UtilityAlertDialog utilityAlertDialog = new UtilityAlertDialog(this);
            utilityAlertDialog.Initialize(LayoutInflater, message.Title, message.SubTitle, Resource.Drawable.spot_attention, null, message.Message, Resources.DisplayMetrics, Buttons.UpgradeCancel, false);
            utilityAlertDialog.SetEvent += (s, e) =>
            {
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.mobile.galsaza"));
                StartActivity(intent);
                Finish();
                // Killing the current process also ends the background login task.
                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
            };
            utilityAlertDialog.CancelEvent += (s, e) =>
            {
                Finish();
                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
            };
        }

        /// <summary>
        /// Runs on the background task. HandleResult is posted to the UI thread because it stops
        /// the animation and builds and shows a dialog.
        /// </summary>
        private async Task HandleLoginTaskResultAsync()
        {
            await _viewModel.LoginAsync();
            RunOnUiThread(HandleResult);
        }

        private void HandleResult()
        {
            // On a successful login nothing is done here, and the animation keeps running.
            if (!_viewModel.LoginFailed)
            {
                return;
            }
            _frameAnimation.Stop();
            var networkErrorViewModel = _viewModel.NetworkErrorViewModel;
            // Without a NetworkErrorViewModel the animation is stopped, but no dialog appears.
            if (networkErrorViewModel == null)
            {
                return;
            }

            // The dialog and its texts are built only once, from the first NetworkErrorViewModel,
            // and later failures show the same instance.
            if (_networkErrorDialog == null)
            {
                _networkErrorDialog = new Dialog(this, Resource.Style.FullScreenDialog);
                var dialogView = LayoutInflater.Inflate(Resource.Layout.Alert_NetworkError, null);
                _networkErrorDialog.SetContentView(dialogView);
                _networkErrorDialog.SetCanceledOnTouchOutside(false);
                // The dialog cannot be cancelled or dismissed by touch, so Try again is its only
                // control.
                _networkErrorDialog.SetCancelable(false);

                TextView txtNetworkError = dialogView.FindViewById<TextView>(Resource.Id.txtNetworkError);
                txtNetworkError.SetTypeface(TypefaceFactory.GetInstance().GuardianSansLight, TypefaceStyle.Normal);
                txtNetworkError.Text = networkErrorViewModel.NetworkError;
                Button btnTryAgain = dialogView.FindViewById<Button>(Resource.Id.btnTryAgain);
                btnTryAgain.SetTypeface(TypefaceFactory.GetInstance().GuardianSansLight, TypefaceStyle.Normal);
                btnTryAgain.Text = networkErrorViewModel.TryAgain;

                // Try again calls LoginAsync directly rather than through
                // HandleLoginTaskResultAsync, so this path does not run HandleResult afterwards.
                btnTryAgain.Click += async (s, e) => await _viewModel.LoginAsync();
                btnTryAgain.Visibility = ViewStates.Visible;

                dialogView.SetBackgroundColor(Color.Transparent);
            }

            // Showing a dialog on a finishing or destroyed activity throws a window token error.
            // This guard matters because NoHistory can finish the activity once it is left.
            if (!IsFinishing && !IsDestroyed)
            {
                _networkErrorDialog.Show();
            }
        }

        private void RegisterPush()
        {
            // Emulator builds, whose fingerprint contains generic or vbox, skip both device-ID
            // setup and push registration.
            if (Build.Fingerprint.Contains("generic") || Build.Fingerprint.Contains("vbox"))
            {
                return;
            }

            //Add unique device ID to LocalSettings
            if ((int)Build.VERSION.SdkInt < 9)
            {
                AddUniqueDeviceIdToLocalSettings();
            }
            else
            {
                // From SDK 9 on, the device ID is stored only if READ_PHONE_STATE has already been
                // granted; otherwise UniqueDeviceID is left unchanged.
                var permission = Android.Manifest.Permission.ReadPhoneState;
                if (ContextCompat.CheckSelfPermission(this, permission) == (int)Permission.Granted)
                {
                    AddUniqueDeviceIdToLocalSettings();
                }
            }

            // Push registration happens only when IsPushRegister is set.
            if (LocalSettings.IsPushRegister)
            {
                FcmSender.Instance.RegisterPush();
            }
        }

        private void AddUniqueDeviceIdToLocalSettings()
        {
            try
            {
                TelephonyManager telephonyManager = (TelephonyManager)GetSystemService(TelephonyService);
                // The 32-bit hash of the Android ID becomes the UUID's most significant half. If
                // the Android ID is null, this call throws and the catch below leaves
                // UniqueDeviceID unchanged.
                var androidId = (Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId).GetHashCode());
                long bits = androidId;
                // The least significant half is a second hash shifted into the upper 32 bits, so
                // its low 32 bits are always zero. For example, a hash of 0x12345678 gives bits
                // 0x1234567800000000. From API 26 that hash comes from the Android ID again; below
                // 26 it comes from the telephony DeviceId.
                if ((int)Build.VERSION.SdkInt >= 26)
                {
                    var prefix = Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId);
                    if (prefix != null)
                    {
                        bits = ((long)prefix.GetHashCode()) << 32;
                    }
                }
                else
                {
                    var prefix = telephonyManager.DeviceId;
                    if (telephonyManager.DeviceId != null)
                    {
                        bits = ((long)prefix?.GetHashCode()) << 32;
                    }
                }
                LocalSettings.UniqueDeviceID = new UUID(androidId, bits).ToString();
            }
            catch (Exception ex)
            {
                // Any failure is passed to LogHelper.BreakOnException and leaves UniqueDeviceID
                // unset.
                LogHelper.BreakOnException(ex);
            }
        }
    }
}
