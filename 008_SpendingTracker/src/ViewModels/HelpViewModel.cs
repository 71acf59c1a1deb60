/*
 * Builds eleven fixed help sections once in the constructor and exposes them through getter-only
 * properties. A view can bind to one of them and pass it as the parameter of the help command. The
 * command wraps that section in a HelpMessage and sends it through MvvmLight's default messenger,
 * so any subscriber to HelpMessage receives it. Each section is a snake_case key paired with a
 * dictionary that holds a "header" entry and zero or more numbered "detailN" entries. Every detail
 * string puts a short label before "**" and its explanation after it; nothing in this class splits
 * them.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using SpendingTracker.Services;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// The only state is the two services, the lazily built command and the eleven section fields.
    /// The sections are assigned only in the constructor and none of them has a setter, so a view
    /// model instance always serves the same text.
    /// </summary>
    public class HelpViewModel : MyViewModelBase
    {

        // VARIABLES //
        // Services
        INavigationService navService;
        /// <summary>
        /// Both services come from the constructor and are kept for the life of the view model. No
        /// member shown here calls them.
        /// </summary>
        IAlertService alertService;
        // Commands
        RelayCommand<KeyValuePair<string, Dictionary<string, string>>> helpCommand;
        // Help Text
        KeyValuePair<string, Dictionary<string, string>> helpTransactionKeyDetails;
        /// <summary>
        /// Each field holds one section as a key string and its entry dictionary. The key names the
        /// section, and the dictionary holds the text lines.
        /// </summary>
        KeyValuePair<string, Dictionary<string, string>> helpTransactionRepeatingDetails;
        KeyValuePair<string, Dictionary<string, string>> helpExportDetails;
        KeyValuePair<string, Dictionary<string, string>> helpExportOptions;
        KeyValuePair<string, Dictionary<string, string>> helpExportSections;
        KeyValuePair<string, Dictionary<string, string>> helpCategoryDetails;
        KeyValuePair<string, Dictionary<string, string>> helpProfileDetails;
        KeyValuePair<string, Dictionary<string, string>> helpTimePeriodSetting;
        KeyValuePair<string, Dictionary<string, string>> helpBudgetModeSetting;
        KeyValuePair<string, Dictionary<string, string>> helpCarryOverSetting;
        KeyValuePair<string, Dictionary<string, string>> helpResetData;

        /// <summary>
        /// SimpleIoc uses the constructor marked with PreferredConstructor when it creates this
        /// view model. Both service interfaces must therefore be registered in that container
        /// before this type is resolved.
        /// </summary>
        [PreferredConstructor]
        public HelpViewModel(INavigationService navService, IAlertService alertService)
        {
            // Transaction Key Details
            string helpSectionTranKeyDetails = "transaction_key_details";
            // Keys follow the pattern "header", then "detail1", "detail2" and so on.
            // Dictionary.Add throws ArgumentException on a repeated key, so a new line in a
            // section needs the next unused detail number. Dictionary does not promise any
            // enumeration order, so a receiver that needs a fixed order should look entries up by
            // key name.
            Dictionary<string, string> helpSubSectionTranKeyDetails = new Dictionary<string, string>();
            helpSubSectionTranKeyDetails.Add("header", "These details are required to be entered:");
            helpSubSectionTranKeyDetails.Add("detail1", "Date**The date the Transaction occurred.");
            helpSubSectionTranKeyDetails.Add("detail2", "Category**The Category the Transaction falls into e.g. Clothes, Salary.");
            helpSubSectionTranKeyDetails.Add("detail3", "Amount**The monetary amount.");
            // Only the pair stored in the field outlives the constructor. The key string and the
            // dictionary reference both go into the KeyValuePair, and the local variables are then
            // discarded.
            helpTransactionKeyDetails = new KeyValuePair<string, Dictionary<string, string>>(helpSectionTranKeyDetails, helpSubSectionTranKeyDetails);
            // Transaction Repeating Details
            string helpSectionTranRepDetails = "transaction_repeating_details";
            Dictionary<string, string> helpSubSectionTranRepDetails = new Dictionary<string, string>();
            helpSubSectionTranRepDetails.Add("header", "If the Transaction repeats on a regular basis, you should enter the following details:");
            helpSubSectionTranRepDetails.Add("detail1", "Repeating**Specifies that the Transaction will automatically repeat.");
            helpSubSectionTranRepDetails.Add("detail2", "Every**How often the Transaction repeats e.g. Every 2 Months.");
            // This line describes the end date as optional, but the entry is still required here,
            // because a missing "detail3" key would shorten what the section shows.
            helpSubSectionTranRepDetails.Add("detail3", "End Date**An optional end date at which the Transaction should stop repeating.");
            helpTransactionRepeatingDetails = new KeyValuePair<string, Dictionary<string, string>>(helpSectionTranRepDetails, helpSubSectionTranRepDetails);
            // Export Details
            string helpSectionExportDetails = "export_details";
            Dictionary<string, string> helpSubSectionExportDetails = new Dictionary<string, string>();
            helpSubSectionExportDetails.Add("header", "Choose the date range to export:");
            helpSubSectionExportDetails.Add("detail1", "Start Date**The date of the first transactions to export.");
            helpSubSectionExportDetails.Add("detail2", "End Date**The date of the last transactions to export.");
            helpExportDetails = new KeyValuePair<string, Dictionary<string, string>>(helpSectionExportDetails, helpSubSectionExportDetails);
            // Export Options
            string helpSectionExportOptions = "export_options";
            Dictionary<string, string> helpSubSectionExportOptions = new Dictionary<string, string>();
            helpSubSectionExportOptions.Add("header", "Configure how you want the data to appear in the export:");
            helpSubSectionExportOptions.Add("detail1", "Negate Expense**Turn this on to show expenses as negative numbers.");
            helpSubSectionExportOptions.Add("detail2", "Category**Optionally only export a specific Category.");
            helpSubSectionExportOptions.Add("detail3", "Sort By**Define the order in which the Transactions are listed.");
            helpSubSectionExportOptions.Add("detail4", "Separator**Choose whether the columns are separated by commas or tabs.");
            helpExportOptions = new KeyValuePair<string, Dictionary<string, string>>(helpSectionExportOptions, helpSubSectionExportOptions);
            // Export Sections
            string helpSectionExportSections = "export_sections";
            Dictionary<string, string> helpSubSectionExportSections = new Dictionary<string, string>();
            // This section has a header and no detail entries, so its dictionary holds exactly one
            // entry. Code that receives it must handle a section that has nothing but the header.
            helpSubSectionExportSections.Add("header", "Choose which sections to include in the PDF");
            helpExportSections = new KeyValuePair<string, Dictionary<string, string>>(helpSectionExportSections, helpSubSectionExportSections);
            // Category Details
            string helpSectionCatDetails = "category_details";
            Dictionary<string, string> helpSubSectionCatDetails = new Dictionary<string, string>();
            helpSubSectionCatDetails.Add("header", "Here you can edit:");
            helpSubSectionCatDetails.Add("detail1", "Name**A descriptive identifier for the Category.");
            helpSubSectionCatDetails.Add("detail2", "Icon**A graphical identifier for the Category.");
            helpSubSectionCatDetails.Add("detail3", "Chart Colour**The colour used to represent the Category in the Pie & Bar Charts.");
            helpCategoryDetails = new KeyValuePair<string, Dictionary<string, string>>(helpSectionCatDetails, helpSubSectionCatDetails);
            // Profile Details
            string helpSectionProfileDetails = "profile_details";
            Dictionary<string, string> helpSubSectionProfileDetails = new Dictionary<string, string>();
            helpSubSectionProfileDetails.Add("header", "Here you can edit:");
            helpSubSectionProfileDetails.Add("detail1", "Name**A descriptive identifier for the Account.");
            helpSubSectionProfileDetails.Add("detail2", "Colour**If set, this gives you a visual indicator of which is the 'Active' Account.");
            helpProfileDetails = new KeyValuePair<string, Dictionary<string, string>>(helpSectionProfileDetails, helpSubSectionProfileDetails);
            // Time Period Setting
            string helpSectionTimePeriodSetting = "time_period_setting";
            Dictionary<string, string> helpSubSectionTimePeriodSetting = new Dictionary<string, string>();
            helpSubSectionTimePeriodSetting.Add("header", "The Time Period determines how your Spending is Tracked by default:");
            helpSubSectionTimePeriodSetting.Add("detail1", "Show Spending**The Time Period to Track. This can be either Weekly, Monthly or Yearly.");
            // The example in this text is internally consistent. A start day of 8 gives a month
            // that runs from the 8th of one month to the 7th of the next, which means the period
            // ends one day before the next start day.
            helpSubSectionTimePeriodSetting.Add("detail2", "Month Start Day**When Spending is Tracked Monthly, this determines the first day to show. e.g. set it to '8' to display September as '8th September - 7th October'.");
            helpSubSectionTimePeriodSetting.Add("detail3", "Week Start Day**When Spending is Tracked Weekly, this determines the first day to show. e.g. set it to 'Tuesday' to report a week as being 'Tuesday - Monday'.");
            helpTimePeriodSetting = new KeyValuePair<string, Dictionary<string, string>>(helpSectionTimePeriodSetting, helpSubSectionTimePeriodSetting);
            // Budget Mode Setting
            string helpSectionBudgetModeSetting = "budget_mode_setting";
            Dictionary<string, string> helpSubSectionBudgetModeSetting = new Dictionary<string, string>();
            // The header and the three details are stored as separate entries in this section.
            // Only the header carries the example figure of 500 per month.
            helpSubSectionBudgetModeSetting.Add("header", "Budget Mode allows you to track your Spending against a fixed Budget Amount. For example, you could set a Spending limit of 500 per Month:");
            helpSubSectionBudgetModeSetting.Add("detail1", "Budget Mode**Turn this on if you want to Track how much money you have left to Spend based on a fixed Budget.");
            helpSubSectionBudgetModeSetting.Add("detail2", "Budget Amount**Set your Budget. If you choose to Track your spending Monthly by default, then this will be your Monthly Budget and so on.");
            helpSubSectionBudgetModeSetting.Add("detail3", "Include Income**Turn this on if you want any Income Transactions to increase your Budget for the Time Period.");
            helpBudgetModeSetting = new KeyValuePair<string, Dictionary<string, string>>(helpSectionBudgetModeSetting, helpSubSectionBudgetModeSetting);
            // Carry Over Setting
            string helpSectionCarryOverSetting = "carry_over_setting";
            Dictionary<string, string> helpSubSectionCarryOverSetting = new Dictionary<string, string>();
            helpSubSectionCarryOverSetting.Add("header", "Balance Carry Over determines whether the remaining Balance at the end of one Time Period is carried over to the next Time Period:");
            helpSubSectionCarryOverSetting.Add("detail1", "Carry Over**Whether the balance is carried over or not.");
            helpSubSectionCarryOverSetting.Add("detail2", "Positive Only**Turn this on if you only want positive balances to be carried forward.");
            helpSubSectionCarryOverSetting.Add("detail3", "Add To Income**Turn this on if you want the Carry Over to be added to your total Income for the Time Period.");
            helpCarryOverSetting = new KeyValuePair<string, Dictionary<string, string>>(helpSectionCarryOverSetting, helpSubSectionCarryOverSetting);
            // Reset Data
            string helpSectionResetData = "reset_data";
            Dictionary<string, string> helpSubSectionResetData = new Dictionary<string, string>();
            // This is the only section whose header mentions permanent deletion. Its two details
            // cover the optional parts of a reset: keeping the categories and keeping the
            // accounts.
            helpSubSectionResetData.Add("header", "Reset your data if you want to start over. This will permanently delete all your expense and income entries, and optionally your categories and accounts too:");
            helpSubSectionResetData.Add("detail1", "Keep Categories**Turn this on if you want to keep your customised Categories, otherwise they will be deleted and reset to the ones which came with the app.");
            helpSubSectionResetData.Add("detail2", "Keep Accounts**Turn this on to keep your customised Accounts, otherwise they will be deleted and reset to the single 'Default' account.");
            helpResetData = new KeyValuePair<string, Dictionary<string, string>>(helpSectionResetData, helpSubSectionResetData);

            // The services are assigned after the sections are built. None of the section-building
            // code uses them, so swapping the order would not change the result.
            this.navService = navService;
            this.alertService = alertService;
        }

        public RelayCommand<KeyValuePair<string, Dictionary<string, string>>> HelpCommand
        {
            get
            {
                // The command is created on the first read of the property and cached in
                // helpCommand, and every later read returns that same instance. The lambda ignores
                // any return value and has no can-execute predicate, so the command can always
                // run. Each call builds a new HelpMessage from the section passed in.
                return helpCommand ?? (helpCommand = new RelayCommand<KeyValuePair<string, Dictionary<string, string>>>((param) =>
                {
                    // send a message to the controlling view to display the message and section
                    Messenger.Default.Send<HelpMessage>(new HelpMessage(param));
                }));
            }
        }

        /// <summary>
        /// KeyValuePair is a struct, so each read returns a copy of the pair. Inside that copy,
        /// however, the Dictionary is the same shared instance. If a consumer adds or removes
        /// entries, the change shows up in every later read and in every message built from that
        /// section.
        /// </summary>
        public KeyValuePair<string, Dictionary<string, string>> HelpTransactionKeyDetails { get { return this.helpTransactionKeyDetails; } }
        public KeyValuePair<string, Dictionary<string, string>> HelpTransactionRepeatingDetails { get { return this.helpTransactionRepeatingDetails; } }
        public KeyValuePair<string, Dictionary<string, string>> HelpExportDetails { get { return this.helpExportDetails; } }
        public KeyValuePair<string, Dictionary<string, string>> HelpExportOptions { get { return this.helpExportOptions; } }
        public KeyValuePair<string, Dictionary<string, string>> HelpExportSections { get { return this.helpExportSections; } }
        public KeyValuePair<string, Dictionary<string, string>> HelpCategoryDetails { get { return this.helpCategoryDetails; } }
        public KeyValuePair<string, Dictionary<string, string>> HelpProfileDetails { get { return this.helpProfileDetails; } }
        public KeyValuePair<string, Dictionary<string, string>> HelpTimePeriodSetting { get { return this.helpTimePeriodSetting; } }
        public KeyValuePair<string, Dictionary<string, string>> HelpBudgetModeSetting { get { return this.helpBudgetModeSetting; } }
        public KeyValuePair<string, Dictionary<string, string>> HelpCarryOverSetting { get { return this.helpCarryOverSetting; } }
        /// <summary>
        /// Like the other section properties, this one has only a getter and raises no change
        /// notification. That matches the fields, which never change after construction.
        /// </summary>
        public KeyValuePair<string, Dictionary<string, string>> HelpResetData { get { return this.helpResetData; } }
    }
}
