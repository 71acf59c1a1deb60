/*
 * Backs the accounts list screen and the add/edit account form. ProfilesViewModel builds one
 * ProfileViewModel row per profile from ProfileManager's sorted list. It also builds a filter list
 * headed by a synthetic all-accounts entry, and picking a filter entry switches ProfileManager's
 * active profile. The list view reports its selection through SelectionCommand into selectedItems,
 * which the edit and delete commands read, so a selection must arrive before those commands run.
 * Add and edit hand a ProfileViewModel to the form in a ProfileMessage. Deletes and saves end by
 * broadcasting RefreshProfilesSignal, and every ProfilesViewModel answers that signal by
 * rebuilding its lists.
 */
namespace SpendingTracker.ViewModels
{
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Ioc;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System;
    using SpendingTracker.Managers;
    using SpendingTracker.Messages;
    using SpendingTracker.Models;
    using SpendingTracker.Services;

    public sealed class ProfilesViewModel : MyViewModelBase
    {

        private INavigationService navService = null;
        private IAlertService alertService = null;
        private IAppService appService = null;

        private ObservableCollection<ProfileViewModel> profiles;
        /// <summary>
        /// Synthetic filter entry standing for all accounts; it takes the all-accounts profile's
        /// name, has a null colour and keeps the int default Id of 0.
        /// </summary>
        private ProfileViewModel allProfiles;
        private ObservableCollection<ProfileViewModel> filterProfiles;
        private ProfileViewModel filterProfile;
        /// <summary>
        /// Mirrors filterProfile.Id so views can bind to the selection by number.
        /// </summary>
        private int filterProfileId;

        public const string ShowProfilesPropertyName = "ShowProfiles";

        /// <summary>
        /// Palette for new accounts, picked by AddCommand with a modulus of 20, which equals this
        /// list's length; the two must change together.
        /// </summary>
        private List<string> systemColours = new List<string>
            {
                "BlueViolet",
                "Brown",
                "Gold",
                "HotPink",
                "Lavender",
                "Bisque",
                "Chocolate",
                "Gray",
                "Aquamarine",
                "Firebrick",
                "DarkSalmon",
                "Indigo",
                "Khaki",
                "DodgerBlue",
                "Olive",
                "Orchid",
                "Goldenrod",
                "LightSteelBlue",
                "GreenYellow",
                "MistyRose",
            };

        [PreferredConstructor]
        public ProfilesViewModel(INavigationService navService, IAlertService alertService, IAppService appService)
        {
            // Created before the design-mode check so that it exists in both modes; in design mode
            // the list and filter fields stay null.
            allProfiles = new ProfileViewModel { Name = ProfileManager.Instance.AllAccountsProfile.Name, Colour = null };
            this.navService = navService;
            this.alertService = alertService;
            this.appService = appService;

            if (!this.IsInDesignMode)
            {
                this.Profiles = this.getProfiles();
                this.ProfilesDictionary = ProfileManager.Instance.ProfilesViewModelDictionary;

                // Filter list order is the all-accounts entry at index 0, followed by the
                // dictionary's values in enumeration order.
                List<ProfileViewModel> filterProfilesList = ProfilesDictionary.Values.ToList();
                filterProfilesList.Insert(0, allProfiles);
                filterProfiles = new ObservableCollection<ProfileViewModel>(filterProfilesList);
                // The dictionary indexer throws if the active profile's Id is not a key, so
                // ProfilesViewModelDictionary must contain the active profile.
                filterProfile = ProfileManager.Instance.IsAllAccounts ? allProfiles : ProfilesDictionary[ProfileManager.Instance.ActiveProfile.Id];
                // Fields are written directly, not through FilterProfile, so building the view
                // model does not call switchProfile.
                filterProfileId = filterProfile.Id;

            }

            // Registered even in design mode; the message payload is ignored and every signal
            // triggers a full rebuild.
            Messenger.Default.Register<RefreshProfilesSignal>(
                this,
                action => this.refreshProfiles()
            );

        }

        public override void OnNavigatedTo()
        {
            SimpleIoc.Default.GetInstance<NavViewModel>().GoTo(NavViewModel.NavIndex.Accounts);
        }

        public ObservableCollection<ProfileViewModel> Profiles
        {
            get { return this.profiles; }
            set
            {
                this.profiles = value;
                this.RaisePropertyChanged("Profiles");
            }
        }

        /// <summary>
        /// Goes through the FilterProfile setter, so a real change also switches ProfileManager's
        /// active profile, while reselecting the current entry does nothing.
        /// </summary>
        public void setFilter(Profile profile)
        {
            FilterProfile = ProfileManager.Instance.isAllAccounts(profile) ? allProfiles : ProfilesDictionary[profile.Id];
        }

        /// <summary>
        /// Keyed by profile Id; replaced wholesale from ProfileManager on every rebuild.
        /// </summary>
        public Dictionary<int, ProfileViewModel> ProfilesDictionary { get; set; }

        public ObservableCollection<ProfileViewModel> FilterProfiles
        {
            get
            {
                return this.filterProfiles;
            }

            set
            {
                this.filterProfiles = value;
                this.RaisePropertyChanged("FilterProfiles");
            }
        }

        public ProfileViewModel FilterProfile
        {
            get
            {
                return this.filterProfile;
            }

            set
            {

                // Equals compares Ids only, so choosing any entry with the current entry's Id is
                // ignored; null is ignored too.
                if (value == null || filterProfile.Equals(value)) return;
                this.filterProfile = value;
                FilterProfileId = filterProfile.Id;
                // The all-accounts entry is recognised by name, not Id, and becomes a null profile
                // for switchProfile; any other entry is looked up in ProfileManager by its Name.
                Profile setProfile = filterProfile.Name == ProfileManager.Instance.AllAccountsProfile.Name ? null : ProfileManager.Instance.getProfile(filterProfile.Name);
                ProfileManager.Instance.switchProfile(setProfile);

                // Raised only after the switch, so listeners see the new active profile in
                // ProfileManager.
                this.RaisePropertyChanged("FilterProfile");
            }
        }

        public int FilterProfileId
        {
            get
            {
                return this.filterProfileId;
            }

            set
            {
                if (this.filterProfileId == value)
                    return;

                this.filterProfileId = value;
                this.RaisePropertyChanged("FilterProfileId");
            }
        }

        /// <summary>
        /// Computed with no backing field; getProfiles raises its change notification, because the
        /// profile count may change on each rebuild.
        /// </summary>
        public bool ShowProfiles
        {
            get
            {
                return ProfileManager.Instance.hasMultipleAccounts();
            }
        }

        /// <summary>
        /// The instance most recently handed to the form by AddCommand or EditCommand.
        /// </summary>
        public ProfileViewModel NewProfile { get; set; }

        private RelayCommand addCommand;
        public RelayCommand AddCommand
        {
            get { return addCommand ?? (addCommand = new RelayCommand(() =>
            {
                NewProfile = new ProfileViewModel(navService, alertService) { Name = "" };
                // Index is profile count minus one, wrapped at 20: with 3 profiles it takes index
                // 2 ("Gold"), and with 21 it takes index 20 % 20 = 0 ("BlueViolet").
                NewProfile.Colour = appService.getStringFromSystemColour(systemColours[(ProfileManager.Instance.Profiles.Count - 1) % 20]);
                // Sent with true, where EditCommand sends false.
                Messenger.Default.Send<ProfileMessage>(new ProfileMessage(NewProfile, true));
            })); }
        }

        private RelayCommand editCommand;
        public RelayCommand EditCommand
        {
            // The form edits a memberwise clone of the single selected row, so the row's own
            // properties change only after a save rebuilds the list; CanEdit limits this to
            // exactly one selection.
            get { return editCommand ?? (editCommand = new RelayCommand(() => { NewProfile = selectedItems[0].Clone(); Messenger.Default.Send<ProfileMessage>(new ProfileMessage(NewProfile, false, EntityMessage.PlacementType.AppBarLeft)); })); }
        }

        private RelayCommand deleteCommand;
        public RelayCommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new RelayCommand(
                    () => {
                        // Checks run per item in selection order and the first failing check
                        // aborts, so nothing is deleted unless every item passes.
                        foreach (ProfileViewModel p in selectedItems)
                        {
                            // A default account in the selection cancels the whole delete with an
                            // error alert.
                            if (p.IsDefault)
                            {
                                alertService.showAsync(string.Format("'{0}' is the 'Default' Account. It cannot be deleted.", p.Name), AlertType.Error);
                                return;
                            }

                            // For a multi-selection, any account with transactions cancels
                            // everything and asks for single deletes; for one account the
                            // confirmation below handles it instead.
                            if (selectedItems.Count > 1)
                            {

                                if (TransactionManager.Instance.hasTransactionsForProfile(p.IsDefault ? (int?)null : p.Id))
                                {
                                    alertService.showAsync("One or more of these accounts are linked to existing transaction entries. Please delete the accounts individually.", AlertType.Info);
                                    return;
                                }
                            }

                        }
                        // A single account gets a transaction count so that the user can be warned
                        // before its entries are lost.
                        if (selectedItems.Count==1)
                        {
                            ProfileViewModel p = selectedItems[0];


                            long transactionCount = TransactionManager.Instance.getTransactionCountForProfile(p.Id);

                            // With no transactions the account is deleted at once, without a
                            // prompt.
                            if (transactionCount == 0)
                            {
                                // Carry-over transactions are removed before the profiles, while
                                // the profiles still exist.
                                TransactionManager.Instance.deleteCarryOverTransactions(selectedItems);
                                ProfileManager.Instance.removeProfiles(selectedItems,true);
                                Messenger.Default.Send<RefreshProfilesSignal>(new RefreshProfilesSignal());
                            }
                            else
                            {
                                // Example: a count of 1 gives "There is 1 transaction entry ", and
                                // a count of 5 gives "There are 5 transaction entries ".
                                string p1 = transactionCount == 1 ? "There is 1 transaction entry " : ("There are " + transactionCount.ToString() + " transaction entries ");
                                string p2 = p1 + "linked to this account. These entries will be 'permanently' deleted when you delete the account.\n\nThis cannot be undone, are you sure you want to continue?";

                                // Nothing is deleted until "Delete Account" is pressed; the action
                                // reads selectedItems at that moment, not a copy made when the
                                // alert opened.
                                alertService.showAsync(p2, AlertType.Query, 0, new AlertAction("Cancel", () => { return; }), new AlertAction("Delete Account", () => {
                                    TransactionManager.Instance.deleteCarryOverTransactions(selectedItems);
                                    ProfileManager.Instance.removeProfiles(selectedItems, true);
                                    Messenger.Default.Send<RefreshProfilesSignal>(new RefreshProfilesSignal());
                                    // Transactions are refreshed because the account's entries are
                                    // gone; the signal makes SearchViewModel rerun its last
                                    // search.
                                    TransactionManager.Instance.refreshTransactions();
                                    Messenger.Default.Send<RefreshTransactionsSignal>(new RefreshTransactionsSignal());
                                }));
                            }
                            // Stops the single-account path from falling through to the
                            // multi-delete below.
                            return;
                        }
                        // Reached only with two or more accounts that all passed both checks.
                        TransactionManager.Instance.deleteCarryOverTransactions(selectedItems);
                        ProfileManager.Instance.removeProfiles(selectedItems, true);
                        Messenger.Default.Send<RefreshProfilesSignal>(new RefreshProfilesSignal());
                    }
                    ));
            }
        }

        /// <summary>
        /// Replaced on every selection change; EditCommand and DeleteCommand read it.
        /// </summary>
        private List<ProfileViewModel> selectedItems = new List<ProfileViewModel>();

        private RelayCommand<IList<object>> selectionCommand;
        public RelayCommand<IList<object>> SelectionCommand
        {
            get
            {
                return selectionCommand ?? (selectionCommand = new RelayCommand<IList<object>>(
                    (param) =>
                    {
                        // Rebuilt from scratch with each list selection event; every item is cast
                        // to ProfileViewModel, and the cast throws on any other type.
                        selectedItems.Clear();
                        foreach (object item in param)
                        {
                            selectedItems.Add((ProfileViewModel)item);
                        }
                        // Example: two selected rows give CanEdit false and CanDelete true, and
                        // the app bar stays open and sticky while anything is selected.
                        CanEdit = (selectedItems.Count == 1);
                        CanDelete = (selectedItems.Count > 0);
                        AppBarIsOpen = selectedItems.Count > 0;
                        AppBarIsSticky = selectedItems.Count > 0;
                    }
                    ));
            }
        }

        private bool appBarIsOpen;
        /// <summary>
        /// This and the flags below raise a notification only when the value actually changes.
        /// </summary>
        public bool AppBarIsOpen
        {
            get
            {
                return this.appBarIsOpen;
            }

            set
            {
                if (this.appBarIsOpen == value)
                    return;

                this.appBarIsOpen = value;
                this.RaisePropertyChanged("AppBarIsOpen");
            }
        }

        private bool appBarIsSticky;
        public bool AppBarIsSticky
        {
            get
            {
                return this.appBarIsSticky;
            }

            set
            {
                if (this.appBarIsSticky == value)
                    return;

                this.appBarIsSticky = value;
                this.RaisePropertyChanged("AppBarIsSticky");
            }
        }

        private bool canEdit;
        public bool CanEdit
        {
            get
            {
                return this.canEdit;
            }

            set
            {
                if (this.canEdit == value)
                    return;

                this.canEdit = value;
                this.RaisePropertyChanged("CanEdit");
            }
        }

        private bool canDelete;
        public bool CanDelete
        {
            get
            {
                return this.canDelete;
            }

            set
            {
                if (this.canDelete == value)
                    return;

                this.canDelete = value;
                this.RaisePropertyChanged("CanDelete");
            }
        }

        /// <summary>
        /// Mirrors the constructor's build, but assigns FilterProfiles through its property so
        /// bindings are told of the new list.
        /// </summary>
        public void refreshProfiles()
        {
            this.Profiles = this.getProfiles();
            this.ProfilesDictionary = ProfileManager.Instance.ProfilesViewModelDictionary;

            List<ProfileViewModel> filterProfilesList = ProfilesDictionary.Values.ToList();
            filterProfilesList.Insert(0, allProfiles);
            FilterProfiles = new ObservableCollection<ProfileViewModel>(filterProfilesList);
            // Written to the field so a rebuild never calls switchProfile; FilterProfile is
            // announced by hand below, and filterProfileId is also set without a notification.
            filterProfile = ProfileManager.Instance.IsAllAccounts ? allProfiles : ProfilesDictionary[ProfileManager.Instance.ActiveProfile.Id];
            filterProfileId = filterProfile.Id;

            this.RaisePropertyChanged("FilterProfile");
        }

        /// <summary>
        /// Each call creates new row objects, so rows from an earlier call are different instances,
        /// though Equals still matches them by Id.
        /// </summary>
        public ObservableCollection<ProfileViewModel> getProfiles()
        {
            ObservableCollection<ProfileViewModel> profiles = new ObservableCollection<ProfileViewModel>();

            List<Profile> sortedProfiles = ProfileManager.Instance.getSortedProfiles();
            foreach (Profile p in sortedProfiles)
            {
                ProfileViewModel profile = getProfile(p);
                profiles.Add(profile);
            }
            this.RaisePropertyChanged(ProfilesViewModel.ShowProfilesPropertyName);
            return profiles;
        }

        /// <summary>
        /// Copies Id, Name, IsDefault and Colour only; StartingDate and StartingBalance keep their
        /// defaults, and setting Colour also loads the tinted image.
        /// </summary>
        public ProfileViewModel getProfile(Profile profile)
        {
            return new ProfileViewModel(navService,alertService)
            {
                Id = profile.Id,
                Name = profile.Name,
                IsDefault = profile.IsDefault,
                Colour = profile.Colour
            };
        }

    }

    /// <summary>
    /// One account's data, used both as a list row and as the add/edit form's model; its identity
    /// for equality and hashing is Id alone.
    /// </summary>
    public class ProfileViewModel : MyViewModelBase
    {
        private INavigationService navService = null;
        private IAlertService alertService = null;

        public const string TintedImagePropertyName = "TintedImage";
        private string tintedImage;

        public const string TitlePropertyName = "Title";

        public const string IdPropertyName = "Id";
        private int id;

        public const string NamePropertyName = "Name";
        /// <summary>
        /// Starts empty so that Title reads "New Account" until a name is entered.
        /// </summary>
        private string name = "";

        public const string IsDefaultPropertyName = "IsDefault";
        private bool isDefault;

        public const string ColourPropertyName = "Colour";
        private string colour;

        private string colourTemp;

        public const string StartingDatePropertyName = "StartingDate";
        private DateTime? startingDate;

        public const string StartingBalancePropertyName = "StartingBalance";
        private double startingBalance;

        [PreferredConstructor]
        public ProfileViewModel(INavigationService navService, IAlertService alertService)
        {
            this.navService = navService;
            this.alertService = alertService;
        }

        /// <summary>
        /// Leaves both services null; call restoreServices before DeleteCommand, which navigates
        /// through navService.
        /// </summary>
        public ProfileViewModel()
        {
        }

        public void restoreServices()
        {
            this.navService = SimpleIoc.Default.GetInstance<INavigationService>();
            this.alertService = SimpleIoc.Default.GetInstance<IAlertService>();
        }

        /// <summary>
        /// Shallow copy: the cached command fields are copied too, and those commands' lambdas
        /// capture the source instance, so commands already created on the source act on the
        /// source.
        /// </summary>
        public ProfileViewModel Clone()
        {
            return (ProfileViewModel)this.MemberwiseClone();
        }

        /// <summary>
        /// Sets the same asset path whatever the colour; runs on every effective Colour assignment.
        /// </summary>
        public void loadTintedImage()
        {
            TintedImage = "ms-appx:///Assets/111-user@2x.png";
        }

        public String TintedImage
        {
            get { return this.tintedImage; }
            set
            {
                if (tintedImage == value)
                {
                    return;
                }

                tintedImage = value;
                RaisePropertyChanged(ProfileViewModel.TintedImagePropertyName);
            }
        }

        public String ProfileImage
        {
            get
            {
                return "ms-appx:///Assets/111-user@2x.png";
            }
        }

        /// <summary>
        /// AddCommand sets Name to "", so a new account's form shows "New Account", and any named
        /// account shows "Edit Account".
        /// </summary>
        public String Title
        {
            get
            {
                if (this.Name.Length == 0)
                {
                    return "New Account";

                }
                else
                    return "Edit Account";

            }
        }

        public int Id
        {
            get { return this.id; }
            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                RaisePropertyChanged(ProfileViewModel.IdPropertyName);
            }
        }

        public String Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (name == value)
                {
                    return;
                }

                name = value;
                RaisePropertyChanged(ProfileViewModel.NamePropertyName);

            }
        }

        public bool IsDefault
        {
            get { return this.isDefault; }
            set
            {
                if (isDefault == value)
                {
                    return;
                }

                isDefault = value;
                RaisePropertyChanged(ProfileViewModel.IsDefaultPropertyName);
            }
        }

        public String Colour
        {
            get
            {
                return this.colour;
            }
            set
            {
                // An equal non-null value is ignored, but null is always applied, so clearing an
                // already null colour still reloads the image and raises Colour.
                if (colour == value && value != null) return;

                colour = value;
                loadTintedImage();
                RaisePropertyChanged(ProfileViewModel.ColourPropertyName);

            }
        }

        public String ColourTemp
        {
            get
            {
                return this.colourTemp;
            }
            set
            {
                if (colourTemp == value)
                {
                    return;
                }

                colourTemp = value;
                RaisePropertyChanged("ColourTemp");

            }
        }

        /// <summary>
        /// Falls back to "595959" when there is no colour; Colour's setter raises only Colour, so
        /// bindings to this property are not told of changes.
        /// </summary>
        public string DisplayColour
        {
            get
            {
                if (this.Colour == null)
                {
                    return "595959";
                }
                else
                {
                    return this.Colour;
                }
            }
        }

        /// <summary>
        /// Resolves IAppService from the container on each read and checks the pin built from this
        /// profile and "Summary"; nothing raises a change except refreshPinText.
        /// </summary>
        public string PinSummaryText
        {
            get
            {
                IAppService appService = SimpleIoc.Default.GetInstance<IAppService>();

                bool ps = appService.isPinned(appService.getPinKey(this, "Summary"));

                if (!ps)
                {
                    return "Pin Summary To Start";
                }
                else
                {
                    return "Unpin Summary From Start";
                }
            }
        }

        public string PinExpenseText
        {
            get
            {
                IAppService appService = SimpleIoc.Default.GetInstance<IAppService>();

                bool pe = appService.isPinned(appService.getPinKey(this, "Expense"));

                if (!pe)
                {
                    return "Pin '+ Expense' To Start";
                }
                else
                {
                    return "Unpin '+ Expense' From Start";
                }
            }
        }

        public string PinIncomeText
        {
            get
            {
                IAppService appService = SimpleIoc.Default.GetInstance<IAppService>();

                bool pi = appService.isPinned(appService.getPinKey(this, "Income"));

                if (!pi)
                {
                    return "Pin '+ Income' To Start";
                }
                else
                {
                    return "Unpin '+ Income' From Start";
                }
            }
        }

        public DateTime? StartingDate
        {
            get
            {
                return this.startingDate;
            }
            set
            {
                if (startingDate == value)
                {
                    return;
                }

                startingDate = value;
                RaisePropertyChanged(ProfileViewModel.StartingDatePropertyName);
            }
        }

        public Double StartingBalance
        {
            get
            {
                return this.startingBalance;
            }
            set
            {
                if (startingBalance == value)
                {
                    return;
                }

                startingBalance = value;
                RaisePropertyChanged(ProfileViewModel.StartingBalancePropertyName);
            }
        }

        private RelayCommand saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return saveCommand ?? (saveCommand = new RelayCommand(
                    () =>
                    {
                        saveProfile(this);
                    }
                    ));
            }
        }

        private RelayCommand deleteCommand;
        public RelayCommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new RelayCommand(
                    () =>
                    {
                        deleteProfile(this);
                        navService.NavigateTo(PageName.ProfilesPage);
                    }
                    ));
            }
        }

        private RelayCommand removeColourCommand;
        public RelayCommand RemoveColourCommand
        {
            get
            {
                return removeColourCommand ?? (removeColourCommand = new RelayCommand(
                    () =>
                    {
                        this.Colour = null;
                    }
                    ));
            }
        }

        /// <summary>
        /// Always returns "Success"; the broadcast makes every ProfilesViewModel rebuild its rows
        /// from ProfileManager.
        /// </summary>
        public string saveProfile(ProfileViewModel profile)
        {
            string result = "Success";
            ProfileManager.Instance.updateProfile(profile, null, true);
            Messenger.Default.Send<RefreshProfilesSignal>(new RefreshProfilesSignal());
            return result;
        }

        /// <summary>
        /// Unlike the list's DeleteCommand, this path makes no default-account or transaction check
        /// before removal.
        /// </summary>
        public string deleteProfile(ProfileViewModel profile)
        {
            string result = "Success";

            TransactionManager.Instance.deleteCarryOverTransactions(profile);
            ProfileManager.Instance.removeProfile(profile, null, true);
            Messenger.Default.Send<RefreshProfilesSignal>(new RefreshProfilesSignal());
            return result;
        }

        /// <summary>
        /// Id alone decides equality: a new unsaved ProfileViewModel (Id 0) equals allProfiles (Id
        /// 0).
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to this object, return false.
            ProfileViewModel p = obj as ProfileViewModel;
            if ((System.Object)p == null)
            {
                return false;
            }

            // Return true if the fields match:
            return this.id == p.id;
        }

        public bool Equals(ProfileViewModel p)
        {
            // If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            // Return true if the fields match:
            return this.id == p.id;
        }

        /// <summary>
        /// Returns the Id, which matches the Id-only Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.id;
        }

        /// <summary>
        /// Call after pinning or unpinning, because the three pin texts are computed and have no
        /// other change notification.
        /// </summary>
        public void refreshPinText()
        {
            this.RaisePropertyChanged("PinSummaryText");
            this.RaisePropertyChanged("PinExpenseText");
            this.RaisePropertyChanged("PinIncomeText");
        }
    }
}
