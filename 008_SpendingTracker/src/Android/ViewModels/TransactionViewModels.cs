/*
 * Holds one transaction for an add or edit screen. Its fields raise change notifications, and the
 * fields a user types into also set a dirty flag. Profile and category objects are looked up by id
 * in dictionaries that the caller supplies. Amounts and dates are formatted through the app
 * service. The save, delete and transfer commands call the TransactionManager singleton, then
 * regenerate the carry-over transaction and broadcast RefreshTransactionsSignal. The services must
 * be present, either from the constructor or from restoreServices, before any formatting getter
 * runs, and the dictionaries must be set before the profile and category lookups can return
 * anything. Repeating frequency is edited in display buffers that are either committed or
 * reverted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Services;
using SpendingTracker.Managers;
using SpendingTracker.Utilities;
using SpendingTracker.Messages;
using SpendingTracker.Models;

namespace SpendingTracker.ViewModels {

    public sealed class TransactionViewModel: MyViewModelBase {

        #region Services

		/// <summary>
		/// These references stay null when the parameterless constructor is used, until
		/// restoreServices fills them.
		/// </summary>
		private INavigationService navService;
        private IAlertService alertService;
		private IAppService appService;

		/// <summary>
		/// Marks this constructor as the one SimpleIoc uses when it builds the view model and
		/// injects the three services.
		/// </summary>
		[PreferredConstructor]
		public TransactionViewModel(INavigationService navService, IAlertService alertService, IAppService appService)
		{
			this.navService = navService;
            this.alertService = alertService;
			this.appService = appService;
        }

		/// <summary>
		/// Leaves every service null, so getters that call appService, such as CAmount,
		/// StringAmount, DateFormat and ChartAmount, need restoreServices to run first.
		/// </summary>
		public TransactionViewModel()
		{
		}

		/// <summary>
		/// Resolves each service from the default SimpleIoc container, so the three interfaces must
		/// already be registered there.
		/// </summary>
		public void restoreServices() {
			navService = SimpleIoc.Default.GetInstance<INavigationService>();
			alertService = SimpleIoc.Default.GetInstance<IAlertService>();
			appService = SimpleIoc.Default.GetInstance<IAppService>();
		}

        #endregion

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The services, dictionaries, selected profile and
        /// category objects, and any command already created are shared by reference with the
        /// source, so such a command still acts on the source object.
        /// </summary>
        public TransactionViewModel Clone()  {
			return (TransactionViewModel) this.MemberwiseClone();
		}

		/// <summary>
		/// The heading depends only on whether a category resolves, not on Id, so a new transaction
		/// with a preset category is titled as an edit.
		/// </summary>
		[JsonIgnore]
		public string Title {
			get
			{
				if (Category != null)
                {
                    return "Edit Transaction";
                }
                else
                {
                    return "New Transaction";
                }
			}
		}

		/// <summary>
		/// Changing Id does not set the dirty flag, because only user-editable fields do.
		/// </summary>
		private int id = 0;
		public int Id {
			get
			{
				return id;
			}
			set
			{
                if (id == value)
                {
                    return;
                }
                id = value;
                RaisePropertyChanged("Id");
			}
		}

        /// <summary>
        /// Setting Type marks the transaction dirty but does not raise IsExpense or IsIncome;
        /// refreshType raises those.
        /// </summary>
        string type = string.Empty;
		public string Type {
            get
            {
                return this.type;
            }
            set
            {
                if (this.type == value)
                {
                    return;
                }
                this.type = value;
                this.isDirty = true;
                RaisePropertyChanged("Type");
            }
        }

        /// <summary>
        /// A new list is built on every read, so bindings never share or mutate one instance.
        /// </summary>
        public List<string> Types {
            get {
                return new List<string> {"Expense", "Income"};
            }
        }

        /// <summary>
        /// Call this after Type changes so that bindings on the derived expense and income flags
        /// refresh.
        /// </summary>
        internal void refreshType() {
            RaisePropertyChanged("IsExpense");
            RaisePropertyChanged("IsIncome");
        }

		/// <summary>
		/// Backing store shared by DateW8 and Date. It defaults to today's date at midnight.
		/// </summary>
		DateTime date = DateTime.Today;
        /// <summary>
        /// DateTimeOffset view of the same date. The setter keeps only value.DateTime and drops the
        /// offset, and it raises only "DateW8", so bindings on Date are not told.
        /// </summary>
        public DateTimeOffset DateW8 {
			get
			{
				return this.date;
			}
			set
			{
                // The cast applies the local offset to the stored DateTime before comparing, so
                // equal instants are skipped.
                if ((DateTimeOffset)this.date == value)
                {
                    return;
                }
                this.date = value.DateTime;
                this.isDirty = true;
                RaisePropertyChanged("DateW8");
            }
		}

        /// <summary>
        /// Plain DateTime view of the shared date. It raises only "Date" and marks the transaction
        /// dirty.
        /// </summary>
        public DateTime Date {
            get
            {
                return this.date;
            }
            set
            {
                if (this.date == value)
                {
                    return;
                }
                this.date = value;
                this.isDirty = true;
                RaisePropertyChanged("Date");
            }
        }

		/// <summary>
		/// The pattern is chosen by appService.isUS(), so appService must be set.
		/// </summary>
		public string DateFormat {
			get
			{
                if (appService.isUS())
                {
                    return "mm/dd/yyyy";
                }
                else
                {
                    return "dd/mm/yyyy";
                }
            }
		}

        /// <summary>
        /// Exposed as a constant so callers can match the notification name without a literal.
        /// Percent does not touch the dirty flag.
        /// </summary>
        public const string PercentPropertyName = "Percent";
        private double percent = 0.0;
        public double Percent
        {
            get
            {
                return percent;
            }
            set
            {
                if (percent == value)
                {
                    return;
                }
                percent = value;
                RaisePropertyChanged(PercentPropertyName);
            }
        }

        /// <summary>
        /// Setting Amount raises only "Amount", so the derived strings CAmount, StringAmount and
        /// ChartAmount are not re-notified.
        /// </summary>
        private double amount = 0.0;
        public double Amount {
            get
            {
                return this.amount;
            }
            set
            {
                if (this.amount == value)
                {
                    return;
                }
                this.amount = value;
                this.isDirty = true;
                RaisePropertyChanged("Amount");
            }
        }

		/// <summary>
		/// Currency text with two decimals, using the app's format provider rather than the thread
		/// culture.
		/// </summary>
		[JsonIgnore]
		public string CAmount {
			get
			{
                return String.Format(appService.getCurrencyFormatter(), "{0:C2}", this.Amount);
            }
		}

        /// <summary>
        /// Holds the raw text last typed. Only the setter uses it; the getter returns the formatted
        /// StringAmount.
        /// </summary>
        string amountInput = null;
        [JsonIgnore]
		public string AmountInput {
			get
			{
                return StringAmount;
			}
			set
			{
                if (amountInput == value)
                {
                    return;
                }
                amountInput = value;
                // Without appService the text is stored and the transaction is marked dirty, but
                // amount keeps its old value.
                if (appService != null) {
                    // Both "." and "," become the locale's decimal separator, so either key
                    // parses. For example, "12,5" with separator "." gives "12.5", which parses to
                    // 12.5. A null input is treated as "0".
                    var a = amountInput == null ? "0" : amountInput.Replace(".", appService.getNumberDecimalSeparator()).Replace(",", appService.getNumberDecimalSeparator());

                    double d;
                    if (double.TryParse(a, System.Globalization.NumberStyles.Float, appService.getCurrencyFormatter(), out d))
                    {
                        // This writes the backing field directly, so no "Amount" notification is
                        // raised here.
                        amount = d;
                    }
                    else {
                        // Text that fails to parse resets the amount to zero instead of keeping
                        // the previous value; for example "1,234.5" becomes "1.234.5" and parses
                        // to nothing.
                        amount = 0.0;
                    }
                }
                isDirty = true;
                RaisePropertyChanged("AmountInput");
            }
        }

		[JsonIgnore]
		public string StringAmount {
			get
			{
                // "0.##" gives up to two decimals without trailing zeros and no grouping. For
                // example, 12.5 becomes "12.5", 3.0 becomes "3" and 1234.567 becomes "1234.57".
                // Both separators are then swapped for the currency decimal separator.
                var s = String.Format("{0:0.##}", this.Amount);
                s = s.Replace(".", appService.getCurrencyDecimalSeparator()).Replace(",", appService.getCurrencyDecimalSeparator());
                return s;
			}
		}

		[JsonIgnore]
		public string ChartAmount {
			get
			{
                // When the "value_type" option is "percent", Amount is shown as a whole number
                // with a percent sign and is not scaled; for example, 12.4 gives "12%". Otherwise
                // it is shown as currency with no decimals.
                if ((string) appService.getOptionValueForKey("value_type", typeof(string)) == "percent")
                {
                    return String.Format("{0:N0}%", this.Amount);
                }
                else
                {
                    return String.Format(appService.getCurrencyFormatter(), "{0:C0}", this.Amount);
                }
			}
		}

        /// <summary>
        /// Position within a repeating series. Changing it does not mark the transaction dirty.
        /// </summary>
        int occurrenceNumber = 0;
		public int OccurrenceNumber {
			get
			{
                return occurrenceNumber;
			}
			set
			{
                if (occurrenceNumber == value)
                {
                    return;
                }
                occurrenceNumber = value;
                RaisePropertyChanged("OccurrenceNumber");
            }
		}

		/// <summary>
		/// Toggled through RecurringCommand. The setter itself does not set the dirty flag.
		/// </summary>
		bool recurring = false;
		public bool Recurring {
			get
			{
                return recurring;
			}
			set
			{
                if (recurring == value)
                {
                    return;
                }
                recurring = value;
                RaisePropertyChanged("Recurring");
            }
		}

        /// <summary>
        /// Plain auto-property with no change notification.
        /// </summary>
        public bool WasRecurring { get; set; }

		/// <summary>
		/// Created on first read and cached. The async lambda awaits recurringChanged so the
		/// upgrade alert completes inside the command.
		/// </summary>
		RelayCommand recurringCommand;
		public RelayCommand RecurringCommand {
            get {
                return recurringCommand ?? (recurringCommand = new RelayCommand(async () => { await recurringChanged(); }));
            }
        }

        /// <summary>
        /// Runs after the toggle has already changed Recurring, and only the switched-on case is
        /// handled.
        /// </summary>
        async System.Threading.Tasks.Task recurringChanged() {
            if (recurring == true)
            {
                if (appService.hasProUpgrade() == false)
                {
                    // reset flag
                    Recurring = false;
                }

                // show upgrade
                await appService.showProUpgradeAlert("To create 'Repeating' Transactions you need to upgrade to the 'Pro' version of Spending Tracker.");
            }
        }

		/// <summary>
		/// Changing the reconciled state does not set the dirty flag.
		/// </summary>
		bool reconciled = false;
		public bool Reconciled {
			get
			{
                return reconciled;
			}
			set
			{
                if (reconciled == value)
                {
                    return;
                }
                reconciled = value;
                RaisePropertyChanged("Reconciled");
            }
		}

		/// <summary>
		/// A null note and an empty note are different values here, so changing null to "" counts
		/// as a change and sets the dirty flag.
		/// </summary>
		string note = null;
		public string Note {
			get
			{
                return note;
			}
			set
			{
                if (note == value)
                {
                    return;
                }
                note = value;
                isDirty = true;
                RaisePropertyChanged("Note");
            }
		}
        /// <summary>
        /// "\r\n" is replaced first so that a Windows line break becomes one space rather than two.
        /// For example, "a\r\nb" gives "a b". A null or empty note gives "".
        /// </summary>
        public string formattedNote() {
            if (!String.IsNullOrEmpty(note)) {
                return note.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
            }
            return "";
        }
        /// <summary>
        /// True only when notes are not already shown as the display name (the show_note_pref
        /// option is off) and the note is non-empty. This complements DisplayName.
        /// </summary>
        public bool HasNote {
            get { 
                return !appService.optionEnabled("show_note_pref") && !String.IsNullOrEmpty(note); 
            }
        }

        /// <summary>
        /// Read live from the ProfileManager singleton on every access.
        /// </summary>
        public bool IsAllAccounts {
            get {
                return ProfileManager.Instance.IsAllAccounts;
            }
        }

        /// <summary>
        /// Dereferences Profile, so it needs ProfilesDictionary to be set and a profile to resolve.
        /// </summary>
        public string ProfileColour {
            get {
                return Profile.DisplayColour;
            }
        }

        /// <summary>
        /// Profiles keyed by id. Assigning it raises no notification, so bindings on Profile or
        /// Profiles must be refreshed separately.
        /// </summary>
        Dictionary<int, ProfileViewModel> profilesDictionary;
        public Dictionary<int, ProfileViewModel> ProfilesDictionary {
            get
            {
                return profilesDictionary;
            }
            set
            {
                profilesDictionary = value;
            }
        }

		/// <summary>
		/// A new collection on every read, holding the dictionary values in enumeration order, or
		/// null when no dictionary is set.
		/// </summary>
		public ObservableCollection<ProfileViewModel> Profiles {
			get
			{
                if (profilesDictionary == null)
                {
                    return null;
                }
                return new ObservableCollection<ProfileViewModel>(profilesDictionary.Values);
			}
		}

		/// <summary>
		/// The explicit selection, which takes priority over ProfileId when the getter resolves a
		/// profile.
		/// </summary>
		ProfileViewModel profile = null;
		public ProfileViewModel Profile {
			get
			{
				// Resolution order: with no dictionary, return null; otherwise use the explicit
				// selection; otherwise look up a positive ProfileId; otherwise use the default
				// profile. For example, ProfileId null or 0 gives the default profile.
				if (profilesDictionary == null)
				{
					return null;
				}
                var selected = profile;
                if (selected == null)
                {
                    if (ProfileId > 0)
                    {
                        // The indexer throws KeyNotFoundException if the id is not in the
                        // dictionary.
                        selected = profilesDictionary[(int)ProfileId];
                    }
                    else
                    {
                        return getDefaultProfile();
                    }
                }
                return selected;
			}
			// Choosing the default profile stores ProfileId as null, so a null id stands for the
			// default account. The setter raises only "Profile", not ProfileName or ProfileColour.
			set
			{
                profile = value;
                if (profile != null && !profile.IsDefault)
                {
                    ProfileId = profile.Id;
                }
                else
                {
                    ProfileId = null;
                }
                RaisePropertyChanged("Profile");
			}
		}

        /// <summary>
        /// Transfer destination. It resolves and stores exactly as Profile does, using ToProfileId.
        /// </summary>
        ProfileViewModel toProfile = null;
        public ProfileViewModel ToProfile
        {
            get
            {
                if (profilesDictionary == null)
                {
                    return null;
                }
                var selected = toProfile;
                if (selected == null)
                {
                    if (ToProfileId > 0)
                    {
                        selected = profilesDictionary[(int)ToProfileId];
                    }
                    else
                    {
                        return getDefaultProfile();
                    }
                }
                return selected;
            }
            set
            {
                toProfile = value;
                if (toProfile != null && !toProfile.IsDefault)
                {
                    ToProfileId = toProfile.Id;
                }
                else
                {
                    ToProfileId = null;
                }
                RaisePropertyChanged("ToProfile");
            }
        }

        /// <summary>
        /// Returns the first profile flagged IsDefault in dictionary enumeration order, or null if
        /// there is none. Callers must ensure the dictionary is not null.
        /// </summary>
        ProfileViewModel getDefaultProfile()
        {
            foreach (var profile in profilesDictionary.Values)
            {
                if (profile.IsDefault)
                {
                    return profile;
                }
            }
            return null;
        }

        /// <summary>
        /// A new transfer labels the account as the source side.
        /// </summary>
        public string AccountLabel {
            get {
                if (NewTransfer == true) {
                    return "From";
                } else {
                    return "Account";
                }
            }
        }
 
        /// <summary>
        /// A null value means the default profile, as the Profile setter writes it.
        /// </summary>
        int? profileId;
		public int? ProfileId {
			get
			{
                return profileId;
			}
			set
			{
                if (profileId == value)
                {
                    return;
                }
                profileId = value;
                RaisePropertyChanged("ProfileId");
            }
		}

        int? toProfileId;
        public int? ToProfileId
        {
            get
            {
                return toProfileId;
            }
            set
            {
                if (toProfileId == value)
                {
                    return;
                }
                toProfileId = value;
                RaisePropertyChanged("ToProfileId");
            }
        }

        /// <summary>
        /// Reads Profile up to twice, and each read repeats the lookup.
        /// </summary>
        public string ProfileName
        {
            get
            {
                if (Profile != null)
                {
                    return Profile.Name;
                }
                else
                {
                    return "";
                }
            }
        }

        public string ToProfileName
        {
            get
            {
                if (ToProfile != null)
                {
                    return ToProfile.Name;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// The same asset path is used for every profile; only whether a profile resolves changes
        /// the result.
        /// </summary>
        public string ProfileIcon {
            get
            {
                if (Profile != null)
                {
                    return "ms-appx:///Assets/111-user@2x.png";
                }
                else
                {
                    return "";
                }
            }
        }

        public string ToProfileIcon
        {
            get
            {
                if (ToProfile != null)
                {
                    return "ms-appx:///Assets/111-user@2x.png";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Plain flag with no notification. It routes SaveCommand to createTransfer and changes
        /// ShowType and AccountLabel.
        /// </summary>
        public bool NewTransfer { get; set; }

        /// <summary>
        /// Hides the expense or income choice for new transfers and for existing carry-over or
        /// transfer rows.
        /// </summary>
        public bool ShowType {
            get
            {
                return !NewTransfer && Type != "Carry" && Type != "Transfer";

            }
        }

        /// <summary>
        /// An Id of 0 means the transaction has not been stored yet, so there is nothing to delete.
        /// </summary>
        public bool ShowDelete {
            get
            {
                return (this.Id != 0);
            }
        }

		[JsonIgnore]
		public object TransactionBackground {
			get
			{
                if (Category != null) {
                    if (Category.isCarry() || Category.isTransfer()) {
                        return appService.getBackgroundGradient("Carry");
                    } else {
                        return appService.getBackgroundGradient("Item");
                    }
                }
                return null;
			}
		}

		/// <summary>
		/// Categories keyed by id. Assigning it raises no notification.
		/// </summary>
		Dictionary<int, CategoryViewModel> categoriesDictionary;
		[JsonIgnore]
		public Dictionary<int, CategoryViewModel> CategoriesDictionary {
			get
			{
                return categoriesDictionary;
			}
			set
			{
                categoriesDictionary = value;
            }
		}

		/// <summary>
		/// A new collection on every read, or null when no dictionary is set.
		/// </summary>
		[JsonIgnore]
		public ObservableCollection<CategoryViewModel> Categories {
			get
			{
				if (categoriesDictionary == null)
				{
					return null;
				}
                return new ObservableCollection<CategoryViewModel>(categoriesDictionary.Values);
			}
		}

		CategoryViewModel category = null;
		/// <summary>
		/// The cached category wins. Otherwise a positive CategoryId is looked up when the
		/// dictionary exists.
		/// </summary>
		public CategoryViewModel Category {
			get
			{
				if (category != null)
				{
					return category;
				}
                if (CategoryId <= 0 || CategoriesDictionary == null) {
                    return null;
                }
    			// TryGetValue writes straight into the backing field, so a hit is cached for later
    			// reads. A miss writes null, so the next read tries the lookup again.
    			CategoriesDictionary.TryGetValue(CategoryId, out category);
                return category;
			}
			// Keeps CategoryId in step with the object (0 for null) and raises the two derived
			// names that depend on it.
			set
			{
                category = value;
                CategoryId = (category == null) ? 0 : category.Id;
                RaisePropertyChanged("Category");
                RaisePropertyChanged("CategoryName");
                RaisePropertyChanged("CategoryWatermarkName");
            }
		}

		[JsonIgnore]
		public string CategoryName {
			get
			{
				if (Category != null)
				{
					return Category.Name;
				}
                return "";
			}
		}

        [JsonIgnore]
        public string CategoryWatermarkName
        {
            get
            {
                if (Category != null)
                {
                    return "";
                }
                return "Select a Category";
            }
        }

		/// <summary>
		/// Shows the flattened note instead of the category name when the show_note_pref option is
		/// on and a note exists.
		/// </summary>
		[JsonIgnore]
		public string DisplayName {
			get
			{
                if (appService.optionEnabled("show_note_pref") && !String.IsNullOrEmpty(this.Note)) {
                    return formattedNote();
                }
                return CategoryName;
			}
		}

		[JsonIgnore]
		public string CategoryIcon {
			get
			{
				if (Category != null)
				{
					return appService.getBaseAssetsUri() + "/Categories/Grey/" + Category.Icon + "@2x.png";
				}
				return "";
			}
		}

		int categoryId = 0;
		/// <summary>
		/// 0 means no category. Setting the id alone does not clear a cached category object, which
		/// the Category getter returns first.
		/// </summary>
		public int CategoryId {
			get
			{
				return categoryId;
			}
			set
			{
                if (categoryId == value)
                {
                    return;
                }
                categoryId = value;
                RaisePropertyChanged("CategoryId");
            }
		}

		/// <summary>
		/// The colour comes from the app service, keyed by the Type string.
		/// </summary>
		[JsonIgnore]
		public object AmountColour {
			get
			{
				return appService.getForegroundColour(Type);
			}
		}

        /// <summary>
        /// Links an occurrence to its repeating series. DeleteCommand treats only a positive value
        /// as repeating.
        /// </summary>
        int? recurringTransactionId;
		public int? RecurringTransactionId {
			get
			{
				return recurringTransactionId;
			}
			set
			{
                if (recurringTransactionId == value)
                {
                    return;
                }
                recurringTransactionId = value;
                RaisePropertyChanged("RecurringTransactionId");
            }
		}

        /// <summary>
        /// "Monthly" and "Weekly" are matched explicitly, and every other value is treated as daily
        /// by the display mappings.
        /// </summary>
        string recurringType = "Monthly";
		public string RecurringType {
			get
			{
				return recurringType;
			}
			set
			{
                if (recurringType == value)
                {
                    return;
                }
                recurringType = value;
                RaisePropertyChanged("RecurringType");
            }
		}

        string recurringTypeDisplay;
        public string RecurringTypeDisplay
        {
			get
			{
                // Each read recomputes the buffer from recurringType and overwrites it, so a value
                // set through the setter survives only until the next read of this getter.
                return this.recurringTypeDisplay = recurringType == "Monthly" ? "Month(s)" : recurringType == "Weekly" ? "Week(s)" : "Day(s)";
			}
            set
            {
                if (recurringTypeDisplay == value)
                {
                    return;
                }
                recurringTypeDisplay = value;
                RaisePropertyChanged("RecurringTypeDisplay");
            }
        }

        /// <summary>
        /// Returns the buffer without recomputing it, so it shows the last value set until
        /// RecurringTypeDisplay is read again.
        /// </summary>
        public string EditedRecurringTypeDisplay
        {
            get
            {
                return recurringTypeDisplay;
            }
        }

        public int EditedRecurringPeriodDisplay
        {
            get
            {
                return recurringPeriodDisplay;
            }
        }

        /// <summary>
        /// Stored interval count, applied per RecurringType unit. It defaults to 1.
        /// </summary>
        int recurringPeriod = 1;
        public int RecurringPeriod
        {
			get
			{
                return recurringPeriod;
			}
			set
			{
                if (recurringPeriod == value)
                {
                    return;
                }
                recurringPeriod = value;
                RaisePropertyChanged("RecurringPeriod");
            }
        }
        int recurringPeriodDisplay;
		public int RecurringPeriodDisplay {
			get
			{
                // Like RecurringTypeDisplay, each read resets the buffer to the stored period.
                return this.recurringPeriodDisplay = recurringPeriod;
            }
			set
			{
                if (recurringPeriodDisplay == value)
                {
                    return;
                }
                recurringPeriodDisplay = value;
                RaisePropertyChanged("RecurringPeriodDisplay");
            }
		}

        /// <summary>
        /// Builds a summary from the stored values, not the buffers. For example, a period of 2
        /// with "Weekly" gives "2 Weeks", and 1 with "Monthly" gives "1 Month".
        /// </summary>
        public string RecurringFrequencyDisplay {
			get
			{
                var s = recurringType == "Monthly" ? "Month" : recurringType == "Weekly" ? "Week" : "Day";
                if (recurringPeriod > 1) {
                    s += "s";
                }
                return recurringPeriod.ToString() + " " + s;
			}
		}

        /// <summary>
        /// Commits both buffers into the stored fields. Any label other than "Month(s)" or
        /// "Week(s)" maps to "Daily". The fields are written directly, so only the summary
        /// notification is raised.
        /// </summary>
        public void saveRepeatingFrequency() {
            Utils.logDebug("saveRepeatingFrequency");
            recurringPeriod = recurringPeriodDisplay;
            recurringType = recurringTypeDisplay == "Month(s)" ? "Monthly" : recurringTypeDisplay == "Week(s)" ? "Weekly" : "Daily";
            RaisePropertyChanged("RecurringFrequencyDisplay");
        }

        /// <summary>
        /// Copies the stored values back into the buffers through their setters, so bound pickers
        /// are notified.
        /// </summary>
        public void resetRepeatingFrequency() {
            RecurringPeriodDisplay = recurringPeriod;
            RecurringTypeDisplay = recurringType == "Monthly" ? "Month(s)" : recurringType == "Weekly" ? "Week(s)" : "Day(s)";
        }

        /// <summary>
        /// Optional last date of a repeating series, shared by EndDateW8 and EndDate.
        /// </summary>
        DateTime? endDate;
        /// <summary>
        /// DateTimeOffset view of the end date. Its setter keeps only the DateTime part and marks
        /// the transaction dirty.
        /// </summary>
        public DateTimeOffset? EndDateW8
        {
            get
            {
                if (endDate != null)
                {
                    return (DateTimeOffset)endDate;
                }
                return null;
            }
            set
            {
                if (endDate == value) {
                    return;
                }
                endDate = value.HasValue ? value.Value.DateTime : null;
                isDirty = true;
                RaisePropertyChanged("EndDateW8");
            }
        }

        /// <summary>
        /// Unlike EndDateW8, this setter does not mark the transaction dirty. RemoveEndDateCommand
        /// and deleteTransaction both use it.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                if (endDate == value)
                {
                    return;
                }
                endDate = value;
                RaisePropertyChanged("EndDate");
            }
        }

		/// <summary>
		/// The labels match the strings that saveRepeatingFrequency maps back to the stored type.
		/// </summary>
		public static List<string> RecurringTypes {
			get
			{
				return new List<string> { "Day(s)", "Week(s)", "Month(s)" };
			}
		}
        /// <summary>
        /// Built once on first read as the values 1 to 30, then reused.
        /// </summary>
        List<int> recurringPeriods;
        public List<int> RecurringPeriods
        {
            get
            {
                if (recurringPeriods != null) {
                    return recurringPeriods;
                }
                recurringPeriods = new List<int>();
                for (var i=1; i<=30; i++) {
                    recurringPeriods.Add(i);
                }
                return recurringPeriods;
            }
        }

        /// <summary>
        /// Set by the setters for Type, Date, DateW8, EndDateW8, Amount, AmountInput and Note. The
        /// public setter always raises its notification, even when the value is unchanged.
        /// </summary>
        bool isDirty = false;
        public bool IsDirty
        {
            get
            {
                return this.isDirty;
            }
            set
            {
                this.isDirty = value;
                RaisePropertyChanged("IsDirty");
            }
        }

        /// <summary>
        /// Depends on a resolved category, unlike ShowDelete, which depends on Id.
        /// </summary>
        [JsonIgnore]
        public bool CanDelete {
            get
            {
				return (Category != null);
			}
        }

        public bool ShowAccount {
            get
            {
                // Asked of ProfileManager on every read, so it follows account changes made
                // elsewhere.
                return ProfileManager.Instance.hasMultipleAccounts();
            }
        }

        public bool hasIcon() {
            // With no category, CategoryIcon is empty and does not contain the marker, so the
            // result is true.
            return !CategoryIcon.Contains("use_emoji");
        }

        RelayCommand<string> typeCommand;
        public RelayCommand<string> TypeCommand
        {
            get
            {
                if (typeCommand != null) {
                    return typeCommand;    
                }
                // Assigns through the Type setter, so picking a type marks the transaction dirty.
                return typeCommand = new RelayCommand<string>((string param) => {
                    String selection = param;
                    Type = selection;
                });
            }
        }

        RelayCommand<bool> saveCommand;
        public RelayCommand<bool> SaveCommand
        {
            get
            {
                if (saveCommand != null) {
                    return saveCommand;    
                }
                // The bool argument reaches only saveTransaction, and a new transfer ignores it.
                return saveCommand = new RelayCommand<bool>((bool goBackAfterAlert) => {
                    if (NewTransfer) {
                        createTransfer(this);
                    }
                    else {
                    saveTransaction(this, goBackAfterAlert);
                    }
                });
            }
        }

        RelayCommand<bool> deleteCommand;
        public RelayCommand<bool> DeleteCommand
        {
            get
            {
                if (deleteCommand != null) {
                    return deleteCommand;    
                }
                return deleteCommand = new RelayCommand<bool>((bool goBack) => {
                    // check for recurring transactions
                    var rgsid = RecurringTransactionId;
                    // Only a positive series id gets the three-way prompt, and each choice deletes
                    // first, then navigates to the transactions page.
                    if (rgsid != null && rgsid > 0)
                    {
                        // Both platforms offer the same choices; only the button order differs.
                        if (appService.isAndroid()) {
                            alertService.showAsync("This is a 'Repeating' Transaction. Choose whether you want to delete just this occurrence, occurrences from this date onwards, or all occurences.", AlertType.Query, 0, new AlertAction("Cancel", () => {}), new AlertAction("All Occurrences", () => {
                            deleteTransaction(this, TransactionManager.EditMode.DeleteAll);
                            navService.NavigateTo(PageName.TransactionsPage);
                        }), new AlertAction("All Future", () => {
                            deleteTransaction(this, TransactionManager.EditMode.DeleteFuture);
                            navService.NavigateTo(PageName.TransactionsPage);
                        }), new AlertAction("Just This", () => {
                            deleteTransaction(this, TransactionManager.EditMode.DeleteSingle);
                            navService.NavigateTo(PageName.TransactionsPage);}));
                        }
                        else {
                        alertService.showAsync("This is a 'Repeating' Transaction. Choose whether you want to delete just this occurrence, occurrences from this date onwards, or all occurences.", AlertType.Query, 0, new AlertAction("Cancel", () => {}), new AlertAction("Just This", () => {
                            deleteTransaction(this, TransactionManager.EditMode.DeleteSingle);
                            navService.NavigateTo(PageName.TransactionsPage);
                        }), new AlertAction("All Future", () => {
                            deleteTransaction(this, TransactionManager.EditMode.DeleteFuture);
                            navService.NavigateTo(PageName.TransactionsPage);
                        }), new AlertAction("All Occurrences", () => {
                            deleteTransaction(this, TransactionManager.EditMode.DeleteAll);
                            navService.NavigateTo(PageName.TransactionsPage);
                        }));
                        }
                    }
                    else
                    {
                        // Carry-over rows are refused only in the non-repeating branch, before any
                        // confirmation is shown.
                        if (Type == "Carry")
                        {
                            alertService.showAsync("Auto-generated 'Carry Over' transactions cannot be deleted.", AlertType.Error);
                            return;
                        }
                        alertService.showAsync("You are about to delete this transaction. Do you wish to continue?", AlertType.Query, 0, new AlertAction("Cancel", () => {}), new AlertAction("Delete", () => {
                        	deleteTransaction(this, TransactionManager.EditMode.DeleteSingle);
                            navService.NavigateTo(PageName.TransactionsPage);
                        }));
                    }
                });
            }
        }

        RelayCommand removeEndDateCommand;
        public RelayCommand RemoveEndDateCommand
        {
            get
            {
                // Clears the end date through the EndDate setter, so the transaction is not marked
                // dirty.
                return removeEndDateCommand ?? (removeEndDateCommand = new RelayCommand(() => { this.EndDate = null; }));
            }
        }

        /// <summary>
        /// If checkForRepeatingChange reports edits that would touch the series, the user picks
        /// this occurrence or future occurrences; Cancel does nothing. Otherwise a repeating
        /// transaction updates the whole series and any other transaction updates alone. Every path
        /// regenerates the carry-over transaction before sending the refresh signal, so listeners
        /// reload with the new carry-over.
        /// </summary>
        public void saveTransaction(TransactionViewModel transaction, bool goBack = false) {

            // check for other edits that may affect the associated repeating transactions
            if (checkForRepeatingChange(transaction)) {
                alertService.showAsync("This is a 'Repeating' Transaction. Choose whether you want to update just this occurrence, or occurrences from this date onwards.", AlertType.Query, 0, true, goBack, new AlertAction("Cancel", () => {}, true),  new AlertAction("Just This", () => {
                	TransactionManager.Instance.updateTransaction(transaction, null, TransactionManager.EditMode.UpdateSingle, true, true);
                    TransactionManager.Instance.regenerateCarryOverTransaction();
                    Messenger.Default.Send(new RefreshTransactionsSignal());
                }), new AlertAction("All Future", () => {
                	TransactionManager.Instance.updateTransaction(transaction, null, TransactionManager.EditMode.UpdateFuture, true, true);
                    TransactionManager.Instance.regenerateCarryOverTransaction();
                    Messenger.Default.Send(new RefreshTransactionsSignal());
                }));
            }
            else {
                var editMode = transaction.Recurring ? TransactionManager.EditMode.UpdateAll : TransactionManager.EditMode.UpdateSingle;
                TransactionManager.Instance.updateTransaction(transaction, null, editMode, true, true);
                TransactionManager.Instance.regenerateCarryOverTransaction();
                Messenger.Default.Send(new RefreshTransactionsSignal());
            }
        }

        /// <summary>
        /// Returns true only for a repeating transaction with a series id whose stored record
        /// exists and whose period is unchanged, when its date, category name, amount, note or
        /// profile id differ. For example, changing a monthly item's amount from 10 to 12 returns
        /// true.
        /// </summary>
        public bool checkForRepeatingChange(TransactionViewModel transaction) {

            // check if the transaction is a recurring transaction
            if (transaction.Recurring == false || transaction.RecurringTransactionId == null) {
                return false;
            }

            // retrieve the persisted transaction
            var r = TransactionManager.Instance.getPersistedTransaction(transaction);
            // A record that has not been stored yet has nothing to compare against, so no prompt
            // is needed.
            if (r.IsNew) {
                return false;
            }

            // check the recurring frequency
            if (TransactionManager.Instance.recurringPeriodHasChanged(transaction)) {
                // A changed frequency skips the prompt, so saveTransaction takes the whole-series
                // path because Recurring is true.
                return false;
            }

            // check if any relevant details have changed
            if (r.Date != transaction.Date || r.CategoryName != transaction.CategoryName || r.Amount != transaction.Amount || r.Note != transaction.Note || r.ProfileId != transaction.ProfileId) {
                return true;
            }
            return false;
        }

        public void deleteTransaction(TransactionViewModel transaction, TransactionManager.EditMode editMode) {
            // Deleting future occurrences of a repeating transaction ends the series the day
            // before this occurrence and updates it instead of removing it. For example, a date of
            // 15 March gives an end date of 14 March. Other modes go to removeTransaction.
            if (transaction.Recurring && editMode == TransactionManager.EditMode.DeleteFuture) {
                var endDate = transaction.Date.AddDays(-1);
                transaction.EndDate = endDate;
                TransactionManager.Instance.updateTransaction(transaction, null, true, true);
            } else {
                TransactionManager.Instance.removeTransaction(transaction, null, editMode, true);                
            }
            // Runs after either branch so that the carry-over reflects the deletion before
            // listeners refresh.
            TransactionManager.Instance.regenerateCarryOverTransaction();
            Messenger.Default.Send(new RefreshTransactionsSignal());
        }

        public void createTransfer(TransactionViewModel transaction)
        {
            // After the transfer is created, the carry-over is regenerated and listeners are
            // refreshed, in the same order as the save and delete paths.
            TransactionManager.Instance.createTransfer(transaction);
            TransactionManager.Instance.regenerateCarryOverTransaction();
            Messenger.Default.Send(new RefreshTransactionsSignal());
        }

        /// <summary>
        /// Anything but a carry-over row is editable. A carry-over row is editable only outside the
        /// all-accounts view, when its strategy uses the default date-range frequency, and when the
        /// offset computed for its date is zero or negative.
        /// </summary>
        public bool isEditable()
        {
            if (Type != "Carry") {
                return true;
            }
            if (ProfileManager.Instance.IsAllAccounts == true)
            {
                return false;
            }
            var s = getStrategy();
            if (!StrategyManager.Instance.isDefaultDateRangeFrequency(s)) {
                return false;
            }
            var freq = DateUtils.getDateRangeFrequencyFromString(s.DateRangeFrequency);
            // The offset is computed from the strategy's frequency, this transaction's date, and
            // the strategy's month start day and week start day.
            var offset = DateUtils.getRangeOffsetForDate((int)freq, Date, s.MonthStartDay, s.WeekStartDay);
            return offset <= 0;
        }

        /// <summary>
        /// Derived from Type. These flags are notified through refreshType, not the Type setter.
        /// </summary>
        public bool IsExpense {
			get
			{
                return isExpense();
			}
		}

        public bool IsIncome {
			get
			{
                return isIncome();
			}
		}

        public bool isExpense() {
            return Type == "Expense";
        }

        public bool isIncome() {
            return Type == "Income";
        }

        /// <summary>
        /// Derived from Type with no notification of its own.
        /// </summary>
        public bool IsCarry {
			get
			{
                return isCarry();
			}
		}

        public bool isCarry() {
            return Type == "Carry";
        }

        public bool isTransfer() {
            return Type == "Transfer";
        }

		/// <summary>
		/// Looks up the profile for ProfileId, where null means the default account, and returns
		/// that profile's strategy.
		/// </summary>
		public Strategy getStrategy() {
			var profile = ProfileManager.Instance.getProfile(ProfileId);
			return profile.getStrategy();
		}
	}
}
