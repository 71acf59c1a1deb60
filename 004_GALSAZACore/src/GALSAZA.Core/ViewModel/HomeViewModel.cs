/*
 * Drives the main drawer screen: it builds the menu from NavigationManager, shows the farm name
 * from the session, and turns menu picks, shortcuts and push notifications into navigation. The
 * constructor subscribes to WebHelper's network-failure and unauthorized events. A network failure
 * is forwarded as a NetworkFailedMessage on the messenger, while an unauthorized response signs
 * the user out. Exit and SignOut detach both handlers before navigating away, so this view model
 * stops receiving WebHelper events once it is left. Push handling reads the target cow or group
 * from values stored in LocalSettings.
 */
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Managers;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Messages.DialogMessage;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.Models.Graphs.Group;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;
using GALSAZA.Core.ViewModels.Fragments;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GALSAZA.Core.ViewModel
{
    public class HomeViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Each command is created on the first read of its property and then reused from these
        /// fields.
        /// </summary>
        private BaseCommandAsync<MenuViewModel> _selectMenuItemCommand;
        private BaseCommandAsync _openDashboardCommand;
        private BaseCommandAsync _openFindCowCommand;
        private ObservableCollection<MenuViewModel> _menuItems;
        private string _farmName;

        #endregion Fields

        #region Constructor

        public HomeViewModel()
        {
            // InitManager must run before the drawer actions are read. A null result leaves an
            // empty menu rather than a null collection for the view to bind to.
            NavigationManager.InitManager();
            var availableActions = NavigationManager.GetAvailableDrawerActions();
            MenuItems = availableActions != null ? new ObservableCollection<MenuViewModel>(availableActions) : new ObservableCollection<MenuViewModel>();

            // Read once at construction; nothing here refreshes it if the session changes later.
            FarmName = LocalSettings.Session.FarmName;

            // listen to networt failed
            WebHelper.NetworkFailedEvent += WebHelper_NetworkFailedEvent;
            WebHelper.UnauthorizedEvent += WebHelper_UnauthorizedEvent;

            // Registered lazily, so each repository is built only when something first resolves
            // it.
            IocHelper.LazyConstructAndRegisterSingleton<ICowRecordRepository, CowRecordRepository>();
            IocHelper.LazyConstructAndRegisterSingleton<IGroupRecordRepository, GroupRecordRepository>();
            IocHelper.LazyConstructAndRegisterSingleton<IHeatStressGroupRecordRepository, HeatStressGroupRecordRepository>();
        }

        #endregion Constructor

        #region Properties

        public ICommand SelectMenuItemCommand => _selectMenuItemCommand ?? (_selectMenuItemCommand = new BaseCommandAsync<MenuViewModel>(ExecuteSelectMenuItemCommand));

        public ICommand OpenDashboardCommand => _openDashboardCommand ?? (_openDashboardCommand = new BaseCommandAsync(ExecuteOpenDashboardCommand));

        public ICommand OpenFindCowCommand => _openFindCowCommand ?? (_openFindCowCommand = new BaseCommandAsync(ExecuteOpenFindCowCommand));

        public ObservableCollection<MenuViewModel> MenuItems
        {
            get { return _menuItems; }
            set
            {
                _menuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }

        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged(() => FarmName);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Event handlers must return void, so WebHelper does not wait for the sign-out to finish.
        /// </summary>
        private async void WebHelper_UnauthorizedEvent(object sender, EventArgs e)
        {
            await SignOut();
        }

        /// <summary>
        /// Publishes a message instead of navigating, leaving the reaction to subscribers of
        /// NetworkFailedMessage.
        /// </summary>
        private void WebHelper_NetworkFailedEvent(object sender, EventArgs e)
        {
            IocHelper.Resolve<IMvxMessenger>().Publish(new NetworkFailedMessage(this));
        }

        /// <summary>
        /// Returns the position of the first item the predicate accepts, or -1 when none match or
        /// the menu is empty. For items Dashboard, Reports, Milk and a predicate testing for
        /// Reports, it returns 1.
        /// </summary>
        public int FindIndex(Func<MenuViewModel, bool> predicate)
        {
            foreach (var item in MenuItems)
            {
                if (predicate(item))
                    return MenuItems.IndexOf(item);
            }

            return -1;
        }

        public async Task ShowNetworkError()
        {
            await NavigationHelper.NavigateToView<NetworkErrorViewModel>();
        }

        public async Task OnCowsInDistressClicked()
        {
            // The report screen receives the full type name of InStressAlertsRecordViewModel as
            // its string parameter.
            await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(InStressAlertsRecordViewModel).ToString());
        }

        /// <summary>
        /// Detaches the WebHelper handlers first, so the splash screen is reached without this
        /// instance still listening.
        /// </summary>
        public async Task Exit()
        {
            WebHelper.NetworkFailedEvent -= WebHelper_NetworkFailedEvent;
            WebHelper.UnauthorizedEvent -= WebHelper_UnauthorizedEvent;
            await NavigationHelper.NavigateToView<SplashViewModel>();
        }

        /// <summary>
        /// Shows the navigation bar and clears IsFromPush before navigating. A calving distress
        /// alert opens the cow card for the stored cow ID and number; any other push opens the
        /// group card for the stored group on the routine-activity graph.
        /// </summary>
        public async void OnPushNotification()
        {
            IocHelper.Resolve<IMvxMessenger>().Publish(new NavigationBarHiddenMessage(this, false));

            LocalSettings.IsFromPush = false;
            if (LocalSettings.IsCalvingDistressAlert)
            {
                await NavigationHelper.NavigateToView<CowCardViewModel, CowCardArgs>(new CowCardArgs() { CowId = LocalSettings.PushCowId, CowNumber = LocalSettings.PushCowNumber, IsCalvingDistressAlert = LocalSettings.IsCalvingDistressAlert });
            }
            else
            {
                await NavigationHelper.NavigateToView<GroupCardViewModel, GroupCardArgs>(new GroupCardArgs() { GroupId = LocalSettings.PushGroupId, GroupName = LocalSettings.PushGroupName, CurrentGraphType = GroupGraph.GroupGraphType.RoutineActivity });
            }

        }

        #region PrivateMethods

        /// <summary>
        /// Publishes DrawerItemSelectedMessage and resets menu images before the switch. A section
        /// with no case below only gets those two effects and no navigation.
        /// </summary>
        private async Task ExecuteSelectMenuItemCommand(MenuViewModel item)
        {
            IocHelper.Resolve<IMvxMessenger>().Publish(new DrawerItemSelectedMessage(this, item.Section));
            SetImages(item.Section);
            switch (item.Section)
            {
                case GeneralActions.Dashboard:
                    await NavigationHelper.NavigateToView<DashboardViewModel>();
                    break;
                case GeneralActions.Reports:
                    await NavigationHelper.NavigateToView<ReportsViewModel>();
                    break;
                case GeneralActions.AddNote:
                    // Each utility screen gets a new, empty CowArgs.
                    await NavigationHelper.NavigateToView<AddNoteUtilityViewModel, CowArgs>(new CowArgs());
                    break;
                case GeneralActions.AssignTag:
                    await NavigationHelper.NavigateToView<AssignTagUtilityViewModel, CowArgs>(new CowArgs());
                    break;
                case GeneralActions.RemoveTag:
                    await NavigationHelper.NavigateToView<RemoveTagUtilityViewModel, CowArgs>(new CowArgs());
                    break;
                case GeneralActions.ChangeGroup:
                    await NavigationHelper.NavigateToView<ChangeGroupUtilityViewModel, CowArgs>(new CowArgs());
                    break;
                case GeneralActions.AI:
                    await NavigationHelper.NavigateToView<AIUtilityViewModel, CowArgs>(new CowArgs());
                    break;
                case GeneralActions.Calving:
                    await NavigationHelper.NavigateToView<CalvingUtilityViewModel, CowArgs>(new CowArgs());
                    break;
                case GeneralActions.PregnancyCheck:
                    await NavigationHelper.NavigateToView<PregnancyCheckUtilityViewModel, CowArgs>(new CowArgs());
                    break;
                case GeneralActions.Settings:
                    await NavigationHelper.NavigateToView<SettingsViewModel>();
                    break;
                case GeneralActions.About:
                    await NavigationHelper.NavigateToView<AboutViewModel>();
                    break;
                case GeneralActions.LogOut:
                    await SignOut();
                    break;
                case GeneralActions.Milk:
                    await NavigationHelper.NavigateToView<MilkViewModel>();
                    break;
            }
        }

        /// <summary>
        /// Clears the login through LocalSettings.LogOut and detaches the handlers. It then
        /// navigates to login with a null parameter, which LoginViewModel.Initialize treats as no
        /// special case, and only after that publishes LogoutMessage.
        /// </summary>
        private async Task SignOut()
        {
            LocalSettings.LogOut();
            WebHelper.NetworkFailedEvent -= WebHelper_NetworkFailedEvent;
            WebHelper.UnauthorizedEvent -= WebHelper_UnauthorizedEvent;

            await NavigationHelper.NavigateToView<LoginViewModel, string>(null);
            IocHelper.Resolve<IMvxMessenger>().Publish(new LogoutMessage(this));
        }

        private async Task ExecuteOpenFindCowCommand()
        {
            await NavigationHelper.NavigateToView<FindCowViewModel>();
        }

        private async Task ExecuteOpenDashboardCommand()
        {
            await NavigationHelper.NavigateToView<DashboardViewModel>();
        }

        /// <summary>
        /// Sets every menu item's current image back to its base ImageUrl.
        /// </summary>
        private void SetImages(GeneralActions section)
        {
            foreach (var item in MenuItems)
            {
                item.CurrentImageUrl = item.ImageUrl;
            }
        }

        #endregion PrivateMethods
        #endregion Methods
    }
}
