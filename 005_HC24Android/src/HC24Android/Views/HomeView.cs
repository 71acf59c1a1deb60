/*
 * Hosts the main screen, where a navigation drawer and action bar surround a content frame in
 * which one fragment per view model is swapped in. It registers with ICustomPresenter for a fixed
 * set of view models, so their navigation requests reach Show, which builds the fragment and
 * pushes it onto a back stack named by view model type. While a WebHelper process runs, the window
 * ignores touches, key events skip base handling and the last pressed menu item stays disabled.
 * The end event or a network failure undoes this. It also handles back navigation, push
 * notification intents and the phone-state permission that push registration needs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GALSAZA;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.ExtensionMethod;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModel;
using GALSAZA.Core.ViewModels;
using GALSAZA.Core.ViewModels.Fragments;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using HC24Android.PushNotifications;
using HC24Android.Views.Frags;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Exception = System.Exception;

namespace HC24Android.Views
{
    [Activity(Label = "Home", Icon = "@drawable/SCRLogoDrawer",
        ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask)]
    public class HomeView : MvxFragmentActivity, IFragmentHost, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        #region private members

        private DrawerLayout _drawer;
        /// <summary>
        /// Created in OnCreate and used by the config change, options and post-create methods, so
        /// it must exist before any of them run.
        /// </summary>
        private MyActionBarDrawerToggle _drawerToggle;
        private string _drawerTitle;
        private string _title;
        /// <summary>
        /// The drawer's menu list; SelectDrawerItem checks its positions one past the view model's
        /// menu index.
        /// </summary>
        private MvxListViewWithHeader _drawerList;
        private HomeViewModel _viewModel;
        /// <summary>
        /// Messenger tokens kept so UnsubscribeFromMessages can remove exactly these subscriptions;
        /// the logout token is instead removed by its own handler.
        /// </summary>
        private MvxSubscriptionToken _networkFailedToken;
        private MvxSubscriptionToken _drawerItemSelectedToken;
        private MvxSubscriptionToken _logoutToken;
        private MvxSubscriptionToken _registerPushNotificationToken;
        /// <summary>
        /// True while a WebHelper process or drawer selection is running; OnKeyDown reads it to
        /// skip key handling.
        /// </summary>
        private bool _isOnProcess;
        /// <summary>
        /// Last menu item pressed in OnOptionsItemSelected; it is disabled and dimmed there and
        /// re-enabled when the process ends or the network fails.
        /// </summary>
        private IMenuItem _item;
        private IMenu _menu;

        #endregion

        #region Properties

        /// <summary>
        /// Caches the cast of the base view model; if the cast gives null, it is retried on every
        /// access.
        /// </summary>
        public new HomeViewModel ViewModel => _viewModel ?? (_viewModel = base.ViewModel as HomeViewModel);

        /// <summary>
        /// Set to true in OnBackPressed when going back lands on the cow card entry; nothing in
        /// this class resets it.
        /// </summary>
        public bool IsFromBack { get; set; }

        #endregion

        #region Custom Presenter - Directly Show Fragments

        /// <summary>
        /// Called by the custom presenter for each registered view model type and always reports
        /// the request as handled.
        /// </summary>
        public bool Show(MvxViewModelRequest request)
        {
            BaseFragmentView fragment = null;
            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            for (int i = 0; i < types.Length; i++)
            {
                // The fragment class is found by stripping "Model" from the view model's short
                // name, so DashboardViewModel maps to the first type named DashboardView.
                if (types[i].Name == request.ViewModelType.Name.Replace("Model", string.Empty))
                {
                    // The type must derive from BaseFragmentView, because the cast otherwise
                    // yields null.
                    fragment = Activator.CreateInstance(types[i]) as BaseFragmentView;
                    break;
                }
            }

            IMvxViewModel viewModel;
            var instanceRequest = request as MvxViewModelInstanceRequest;
            // An instance request reuses the view model it carries, and only a null instance falls
            // back to loading a new one.
            if (instanceRequest != null)
                viewModel = instanceRequest.ViewModelInstance ?? IocHelper.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null, null);
            else
                viewModel = IocHelper.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null, null);

            fragment.ViewModel = viewModel;

            // Emptying the stack before the dashboard is added leaves it as the only entry, so
            // OnBackPressed then sees a count of 1 and offers to exit.
            if (fragment is DashboardView)
                // Clear all stack
                SupportFragmentManager.PopBackStack(null, 1);

            // The entry is named with the full view model type name, which OnBackPressed and
            // GetBackStack read back. Committing with state loss allowed lets this run even after
            // the activity state has been saved.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.content_frame, fragment)
                .AddToBackStack(request.ViewModelType.ToString()).CommitAllowingStateLoss();

            // Any navigation, including one started from a drawer item, closes the drawer.
            _drawer.CloseDrawer(_drawerList);
            return true;
        }

        #endregion

        #region Life Cycle Methods

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) 
        {
            base.OnConfigurationChanged(newConfig);

            // Pass any configuration change to the drawer toggles
            _drawerToggle.OnConfigurationChanged(newConfig);
        }

        #endregion

        #region option item menu

        /// <summary>
        /// Keeps the menu so the sharing case can find its item later, and replaces the inflated
        /// titles with localized ones.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            _menu = menu;

            MenuInflater.Inflate(Resource.Menu.menu, menu);

            var item = menu.FindItem(Resource.Id.dashboard);
            item.SetTitle(LocalizationFactory.GetInstance().DashboardTitle);
            var item1 = menu.FindItem(Resource.Id.findcow);
            item1.SetTitle(LocalizationFactory.GetInstance().FindCowTitle);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Runs after InvalidateOptionsMenu in the drawer open and close handlers, so every action
        /// item is hidden while the drawer is open.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            /* If the nav drawer is open, hide action items related to the content view */
            var drawerOpen = _drawer.IsDrawerOpen(_drawerList);
            for (int i = 0; i < menu.Size(); ++i)
            {
                var mItem = menu.GetItem(i);
                mItem.SetVisible(!drawerOpen);
            }
            return base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// The drawer toggle consumes the home button first; any other item is disabled and dimmed
        /// to alpha 130 out of 255 until a process end or network failure restores it.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            _item = item;
            // Pass the event to the action bar toggle
            if (_drawerToggle.OnOptionsItemSelected(item))
            {
                GoogleAnalyticsTracker.NotifyEvent("Home", "Navigation Item Click",
                    $"{item} {"Navigation Item"}", this);
                return true;

            }
            item.SetEnabled(false);
            if (item.Icon != null) item.Icon.SetAlpha(130);
            base.OnOptionsItemSelected(item);
            switch (item.ItemId)
            {
                case Resource.Id.findcow:
                    GoogleAnalyticsTracker.NotifyEvent("Home", "Navigation Item Click", "Find Cow Navigation Item",
                        this);
                    ViewModel.OpenFindCowCommand.Execute(null);

                    break;
                case Resource.Id.dashboard:
                    GoogleAnalyticsTracker.NotifyEvent("Home", "Navigation Item Click", "Dashboard Navigation Item",
                        this);
                    ViewModel.OpenDashboardCommand.Execute(null);

                    break;
                // Sharing publishes a message and re-enables its item at once, because it does not
                // wait for a WebHelper process.
                case Resource.Id.sharing:
                    IocHelper.Resolve<IMvxMessenger>().Publish(new ShareMessage(this));
                    _menu.FindItem(Resource.Id.sharing).SetEnabled(true);
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// While a process is running, key events skip the base handler entirely.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (_isOnProcess)
                return false;
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Back closes an open drawer first. With one stack entry left it asks whether to exit, and
        /// otherwise it pops a fragment only in the two portrait rotations, so landscape ignores
        /// back.
        /// </summary>
        public override void OnBackPressed()
        {
            GoogleAnalyticsTracker.NotifyEvent("Home", "Button Click", "Back", this);
            if (_drawer.IsDrawerOpen(_drawerList))
                _drawer.CloseDrawer(_drawerList);
            else if (SupportFragmentManager.BackStackEntryCount == 1)
            {
                // Show Exit app dialog
                var uilityAlertDialog = new UtilityAlertDialog(this);
                uilityAlertDialog.Initialize(LayoutInflater, null, LocalizationFactory.GetInstance().ExitApplicationTitle, null, null,
                    LocalizationFactory.GetInstance().AreYouSureText,
                    Resources.DisplayMetrics, Buttons.YesNo, false);
                // Only the dialog's SetEvent callback acts, and it ends the whole process.
                uilityAlertDialog.SetEvent += uilityAlertDialog_SetEvent;
            }
            else
            {
                var rotation = WindowManager.DefaultDisplay.Rotation;
                if (rotation == SurfaceOrientation.Rotation0 || rotation == SurfaceOrientation.Rotation180)
                {

                    // The entry just below the top is at count minus 2. With 3 entries it checks
                    // entry 1, the screen that back returns to.
                    var index = SupportFragmentManager.BackStackEntryCount;
                    if (SupportFragmentManager.GetBackStackEntryAt(index - 2).Name == "GALSAZA.Core.ViewModels.CowCardViewModel")
                        IsFromBack = true;

                    base.OnBackPressed();
                }
            }
        }
        /// <summary>
        /// Returns back stack entry names from oldest (index 0) to newest, which are the view model
        /// type names given in Show.
        /// </summary>
        public List<string> GetBackStack()
        {
            var index = SupportFragmentManager.BackStackEntryCount;
            var list = new List<string>();
            for (var i = 0; i < index; i++)
            {
                list.Add(SupportFragmentManager.GetBackStackEntryAt(i).Name);
            }
            return list;
        }

        /// <summary>
        /// Portrait rotations set lock mode 0 on the drawer, while the landscape ones lock it
        /// closed.
        /// </summary>
        public void SetDrawerLockMode()
        {
            var rotation = WindowManager.DefaultDisplay.Rotation;
            if (rotation == SurfaceOrientation.Rotation0 || rotation == SurfaceOrientation.Rotation180)
                _drawer.SetDrawerLockMode(0);
            else
                _drawer.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
        }
        #endregion

        #region permission callback

        /// <summary>
        /// Request code 0 matches the phone-state request in OnPostCreate. Registration proceeds
        /// only if that single permission was granted and LocalSettings.IsPushRegister is set.
        /// </summary>
        public void OnRequestPermissionsResult(int requestCode, String[] permissions,
            [GeneratedEnum] Permission[] grantResults)
        {
            //we have requested a single permission, so our array is only length 1
            if (requestCode == 0 && grantResults.Length == 1 && grantResults[0] == Permission.Granted && LocalSettings.IsPushRegister)
            {
                // Device registration must finish before the server-side registration, so both are
                // awaited in order on a background task.
                Task.Run(async () =>
                {
                    await RegisterPush();
                    await AuthWebAccessManager.GetInstance().RegisterPushAsync();
                });
            }
        }

        #endregion

        protected override void OnViewModelSet()
        {
        }

        /// <summary>
        /// Messages are subscribed before the views exist, and HandleClearData may exit at once
        /// when no translations are stored.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_home);
            SubscribeToMessages();
            HandleClearData();

            _title = _drawerTitle = Title;
            _drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            _drawerList = FindViewById<MvxListViewWithHeader>(Resource.Id.left_drawer);
            _drawer.SetDrawerShadow(Resource.Drawable.drawer_shadow, 8388611);
            InitActionBar();
            _drawerToggle = new MyActionBarDrawerToggle(this, _drawer, Resource.Drawable.ic_drawer, Resource.String.drawer_open, Resource.String.drawer_close);

            // Drawer Close
            _drawerToggle.DrawerClosed += delegate
            {
                // Unchecks the current drawer row and rebuilds the menu so the action items become
                // visible again.
                _drawerList.SetItemChecked(_drawerList.CheckedItemPosition, false);
                InvalidateOptionsMenu();
            };

            // Drawer Open
            _drawerToggle.DrawerOpened += delegate
            {
                GoogleAnalyticsTracker.NotifyEvent("Home", "Navigation Drawer Open", "Navigation Drawer", this);
                // Hides the soft keyboard so it does not cover the opened drawer.
                var imm = (InputMethodManager)Application.Context.GetSystemService(InputMethodService);
                imm.HideSoftInputFromWindow(_drawer.WindowToken, 0);
                InvalidateOptionsMenu();
            };

            _drawer.SetDrawerListener(_drawerToggle);

            // Register presenter
            RegisterForDetailsRequests();

            // Only a fresh start selects the first menu item, because on recreation the fragment
            // manager restores the previous fragments.
            if (savedInstanceState == null)
            {
                ViewModel.SelectMenuItemCommand.Execute(ViewModel.MenuItems.GetItemInIndex(0));
            }

        }

        /// <summary>
        /// Syncs the toggle icon after the base call has restored the drawer's open or closed
        /// state.
        /// </summary>
        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            HandleClearData();
            base.OnPostCreate(savedInstanceState);

            _drawerToggle.SyncState();

           

            if ((int)Build.VERSION.SdkInt >= 9)
            {
                // Phone state access is needed because RegisterPush reads the telephony device ID.
                // Without it, registration waits for OnRequestPermissionsResult.
                string[] permissions = {Manifest.Permission.ReadPhoneState};
                if (ContextCompat.CheckSelfPermission(this, permissions[0]) != (int) Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(this, permissions, 0);
                }
                else
                {
                    Task.Run(RegisterPush);
                }
            }
            else
            {
                Task.Run(RegisterPush);
            }

        }

        /// <summary>
        /// With SingleTask launch mode, a tapped notification reuses this activity and its extras
        /// arrive here. A calving distress alert stores the cow, while any other alert stores the
        /// group and rumination flag, with missing ids defaulting to 0.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            LocalSettings.IsCalvingDistressAlert = intent.GetBooleanExtra("IsCalvingDistressAlert", false);
            if (LocalSettings.IsCalvingDistressAlert)
            {
                LocalSettings.PushCowNumber = intent.GetStringExtra("CowNumber");
                LocalSettings.PushCowId = intent.GetIntExtra("CowId", 0);
            }
            else
            {
                LocalSettings.PushGroupName = intent.GetStringExtra("GroupName");
                LocalSettings.PushGroupId = intent.GetIntExtra("GroupId", 0);
                LocalSettings.IsRuminationAlert = intent.GetBooleanExtra("IsRuminationAlert", false);
            }
            // Marks the push origin before the view model reacts to the notification.
            LocalSettings.IsFromPush = true;
            ViewModel.OnPushNotification();
            base.OnNewIntent(intent);
        }

        protected override void OnResume()
        {
            HandleClearData();
            base.OnResume();
        }

        /// <summary>
        /// Detaches the WebHelper handlers attached in SubscribeToMessages, so WebHelper no longer
        /// calls into a destroyed activity.
        /// </summary>
        protected override void OnDestroy()
        {
            WebHelper.ProcessStartedEvent -= WebHelperOnProcessStartedEvent;
            WebHelper.LongProcessEvent -= WebHelperOnLongProcessEvent;
            WebHelper.ProcessEndedEvent -= WebHelperOnProcessEndedEvent;
            base.OnDestroy();
        }


        private void uilityAlertDialog_SetEvent(object sender, DialogExtraDataEventArgs e)
        {
            Process.KillProcess(Process.MyPid());
        }

        /// <summary>
        /// Each view model listed here is shown by Show in this activity's content frame, and
        /// unlisted ones are not routed here.
        /// </summary>
        private void RegisterForDetailsRequests()
        {
            var customPresenter = IocHelper.Resolve<ICustomPresenter>();
            customPresenter.Register(typeof(DashboardViewModel), this);
            customPresenter.Register(typeof(FindCowViewModel), this);
            customPresenter.Register(typeof(NetworkErrorViewModel), this);
            customPresenter.Register(typeof(ReportViewModel), this);
            customPresenter.Register(typeof(CowCardViewModel), this);
            customPresenter.Register(typeof(GroupCardViewModel), this);
            customPresenter.Register(typeof(AddNoteUtilityViewModel), this);
            customPresenter.Register(typeof(AIUtilityViewModel), this);
            customPresenter.Register(typeof(AssignTagUtilityViewModel), this);
            customPresenter.Register(typeof(RemoveTagUtilityViewModel), this);
            customPresenter.Register(typeof(BreedUtilityViewModel), this);
            customPresenter.Register(typeof(CalvingUtilityViewModel), this);
            customPresenter.Register(typeof(ChangeGroupUtilityViewModel), this);
            customPresenter.Register(typeof(PregnancyCheckUtilityViewModel), this);
            customPresenter.Register(typeof(SettingsViewModel), this);
            customPresenter.Register(typeof(AboutViewModel), this);
            customPresenter.Register(typeof(ReportsViewModel), this);
            customPresenter.Register(typeof(MilkViewModel), this);
        }

        private void SubscribeToMessages()
        {
            var messenger = IocHelper.Resolve<IMvxMessenger>();
            WebHelper.ProcessStartedEvent += WebHelperOnProcessStartedEvent;
            WebHelper.LongProcessEvent += WebHelperOnLongProcessEvent;
            WebHelper.ProcessEndedEvent += WebHelperOnProcessEndedEvent;

            // A network failure undoes the busy state in the same way as a process end, by
            // restoring touches and the pressed item and clearing the flag, and then shows the
            // error screen.
            _networkFailedToken = messenger.SubscribeOnMainThread<NetworkFailedMessage>(message =>
            {
                ProgressDialog.Stop();
                RunOnUiThread(() =>
                {
                    Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    if (_item != null && _item.Icon != null)
                    {
                        _item.SetEnabled(true);
                        _item.Icon.SetAlpha(255);
                    }
                    _isOnProcess = false;
                    ViewModel.ShowNetworkError();
                });
            });

            _drawerItemSelectedToken = messenger.SubscribeOnMainThread<DrawerItemSelectedMessage>(message => SelectDrawerItem(message.Section));

            // The returned task is not awaited, so registration continues in the background.
            _registerPushNotificationToken = messenger.SubscribeOnMainThread<RegisterPushNotificationMessage>(message => RegisterPush());
        }

        /// <summary>
        /// Reverses WebHelperOnProcessStartedEvent on the UI thread, clearing the touch block, the
        /// dimmed menu item, the busy flag and the progress dialog.
        /// </summary>
        private void WebHelperOnProcessEndedEvent(object sender, EventArgs eventArgs)
        {
            RunOnUiThread(() =>
            {
                Window.ClearFlags(WindowManagerFlags.NotTouchable);
                if (_item != null && _item.Icon != null)
                {
                    _item.SetEnabled(true);
                    _item.Icon.SetAlpha(255);
                }
                _isOnProcess = false;
                ProgressDialog.Stop();
                Log.Debug("End", "End ttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt");
            });
        }

        private void WebHelperOnLongProcessEvent(object sender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Blocks all touches on the window and shows a progress dialog until the ended event or a
        /// network failure arrives.
        /// </summary>
        private void WebHelperOnProcessStartedEvent(object sender, EventArgs eventArgs)
        {
            RunOnUiThread(() =>
            {
                Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                _isOnProcess = true;
                ProgressDialog.Start(this, LayoutInflater);
                Log.Debug("Start", "Start ttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt");
            });
        }

        /// <summary>
        /// Marks the drawer row for a selected section. Logging out also tears down every
        /// subscription and waits for a LogoutMessage to finish the activity.
        /// </summary>
        private void SelectDrawerItem(GeneralActions section)
        {
            if (ViewModel == null)
                return;
            try
            {
                if (Window != null)
                    Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                _isOnProcess = true;
                if (section == GeneralActions.LoginOut)
                {
                    _drawer.CloseDrawer(_drawerList);
                    UnsubscribeFromMessages();
                    var messenger = IocHelper.Resolve<IMvxMessenger>();

                    // The handler removes its own subscription before finishing, so a repeated
                    // LogoutMessage is not handled twice.
                    _logoutToken = messenger.SubscribeOnMainThread<LogoutMessage>(_ =>
                    {
                        messenger.Unsubscribe<LogoutMessage>(_logoutToken);
                        Finish();
                    });
                }

                var index = ViewModel.FindIndex(m => m.Id == (int)section);
                // List positions are one more than menu indexes, so the menu item at index 2 is
                // checked at list position 3.
                _drawerList.SetItemChecked(++index, true);

            }
            catch (Exception ex)
            {
                // On failure the progress dialog is stopped and the logout wait is still set up,
                // so a logout request can still finish the activity.
                _isOnProcess = true;
                ProgressDialog.Stop();
                if (section == GeneralActions.LoginOut)
                {
                    UnsubscribeFromMessages();
                    var messenger = IocHelper.Resolve<IMvxMessenger>();

                    _logoutToken = messenger.SubscribeOnMainThread<LogoutMessage>(_ =>
                    {
                        messenger.Unsubscribe<LogoutMessage>(_logoutToken);
                        Finish();
                    });
                }
            }
            finally
            {
                // Whether or not an exception occurred, the busy flag ends cleared here, so key
                // handling resumes.
                _isOnProcess = false;
            }
        }

        /// <summary>
        /// Removes the three messenger subscriptions and the WebHelper handlers, but not the logout
        /// subscription.
        /// </summary>
        protected void UnsubscribeFromMessages()
        {
            var messenger = IocHelper.Resolve<IMvxMessenger>();
            messenger.Unsubscribe<NetworkFailedMessage>(_networkFailedToken);
            messenger.Unsubscribe<DrawerItemSelectedMessage>(_drawerItemSelectedToken);
            messenger.Unsubscribe<RegisterPushNotificationMessage>(_registerPushNotificationToken);

            WebHelper.ProcessStartedEvent -= WebHelperOnProcessStartedEvent;
            WebHelper.LongProcessEvent -= WebHelperOnLongProcessEvent;
            WebHelper.ProcessEndedEvent -= WebHelperOnProcessEndedEvent;
        }

        private void InitActionBar()
        {
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Resources.GetColor(Resource.Color.mainBlue)));

            // The platform's own action bar title view is looked up by name. It may not exist in
            // this layout, hence the null check.
            int titleId = Resources.GetIdentifier("android:id/action_bar_title", null, null);

            var textView = FindViewById<TextView>(titleId);
            if (textView != null)
            {
                textView.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);
                textView.SetTextColor(Resources.GetColor(Resource.Color.white));
                textView.SetShadowLayer(0, 0, 0, Resources.GetColor(Resource.Color.white));
                textView.SetTextSize(ComplexUnitType.Dip, 18);

                var layoutParams = (ViewGroup.MarginLayoutParams)textView.LayoutParameters;
                // The margin is in raw pixels, unlike the text size set in dip.
                layoutParams.BottomMargin = 5;
            }
        }


        /// <summary>
        /// Without stored translations the screen has nothing to display, so the view model exits.
        /// This check runs in OnCreate, OnPostCreate and OnResume.
        /// </summary>
        private void HandleClearData()
        {
            if (LocalSettings.Translations == null || LocalSettings.Translations.Count == 0)
                ViewModel.Exit();
        }

        private async Task RegisterPush()
        {
            // Get current device ID
            var manager = (TelephonyManager)GetSystemService(TelephonyService);
            // Registration is skipped silently when the telephony service or its device ID is
            // unavailable.
            if (manager == null || manager.DeviceId == null)
                return;

            var id = Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId);
            if (id == null)
                return;

            // The Android ID hash forms the high 64 bits and the device ID hash, shifted left 32,
            // forms the low 64 bits, so the lowest 32 bits are always zero.
            var uuid = new Java.Util.UUID(id.GetHashCode(), (long) manager.DeviceId.GetHashCode() << 32);
            if (uuid == null)
                return;

            // The ID is stored before FcmSender registers, so the registration can use it.
            LocalSettings.UniqueDeviceID = uuid.ToString();
            var sender = FcmSender.Instance;
            await sender.RegisterPush();
        }
    }
}
