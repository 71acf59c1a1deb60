/*
 * Shows the spending summary screen: income, expense, optional carry-over and transfer rows, the
 * balance, a progress bar and a list of category totals, with buttons to add transactions and move
 * between time periods. Layout is built in OnCreateView, but most fields stay blank or disabled
 * until refreshView copies values from the shared HubViewModel, which needs the app to be
 * initialised first. Refreshes are triggered by messenger signals, by OnResume and by options-menu
 * preparation; a pause or a missing view defers a refresh through the refresh flag. The showHints
 * overload driven by the base class resizes the category list to the space left, then shows hint
 * bubbles one after another. Tablets add an embedded ReportsFragment, a toolbar with period arrows
 * and an in-layout account switcher, where phones use the action bar and a menu item instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Graphics;
using AndroidX.AppCompat.View;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Android.Views.Animations;
using GalaSoft.MvvmLight.Ioc;
using SpendingTracker.Models;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.ViewModels;
using SpendingTracker.Utilities;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.List;

using MSG = GalaSoft.MvvmLight.Messaging.Messenger;
using Object = Java.Lang.Object;
using Android.Content.Res;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using AndroidX.Fragment.App;
using Microsoft.AppCenter.Crashes;
using AndroidX.Core.App;
using AndroidX.AppCompat.App;

namespace SpendingTracker.Views
{
	/// <summary>
	/// Holds references to the inflated views and per-instance animation and refresh state; the
	/// view fields are reassigned on every OnCreateView, so none of them outlives the current view
	/// hierarchy.
	/// </summary>
	public class SummaryFragment : MySherlockFragment
	{
		/// <summary>
		/// Starts at -1 so the first resize pass in showHints always differs from any real category
		/// count, and the list height is computed at least once.
		/// </summary>
		private int categoriesCount = -1;
		private ReportsFragment reportsFragment;
		
		private ImageButton switchAccounts;
		private View switchAccountsMenuItemView;
		
		private HubViewModel viewModel;
		private ObservableCollection<TransactionViewModel> categories;

		private RecyclerView recyclerView;
		private CategorySummaryAdapter adapter;
		private View summaryLayout;
		private View progressLayout;
		private View previous;
		private View next;
		private TextView dateRange;
		private TextView accountName;
		private TextView accountNameTablet;
		private ProgressBar progress;
		
		private TextView incomeLabel;
		private TextView income;
		private TextView expense;
		private TextView carryOver;
		private TextView budgetCarryOver;
		private TextView transfer;
		private TextView balanceLabel;
		private TextView balance;
		private IMenuItem switchAccountsMenuItem;
		
		/// <summary>
		/// Static, so the asset font is loaded once and shared by every instance; chalkFont is the
		/// font actually applied to the summary text and may be a different family chosen in
		/// settings.
		/// </summary>
		public static Android.Graphics.Typeface erasdust;
		public static Android.Graphics.Typeface chalkFont;
		
		/// <summary>
		/// Both values are in dp and are converted with Utils.getDP in showHints; the summary
		/// height is the baseline that the real layout height is compared against.
		/// </summary>
		private static int DEFAULT_SUMMARY_HEIGHT = 311;
		private static int DEFAULT_MAX_LIST_HEIGHT = 60;
		
		/// <summary>
		/// refresh marks a pending refresh for OnResume, refreshing blocks overlapping refreshView
		/// runs, refreshed records that one refresh has completed, and paused mirrors the
		/// OnPause/OnResume state.
		/// </summary>
		private bool refresh;
		private bool refreshing;
		private bool refreshed;
		private bool paused;
		/// <summary>
		/// The values shown at the end of the last refresh, used as start points so the next
		/// progress and balance animations run from old to new.
		/// </summary>
		private float previousProgress;
		private double previousBalance;
		private int summaryHeight;
		
		/// <summary>
		/// Guards only the check-and-set of refreshing; the rest of refreshView runs outside the
		/// lock.
		/// </summary>
		private object mutex = new object ();

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Read once at creation, so a change to the bottom bar option takes effect only on a
			// new instance.
			removeHintOnPause = Utils.optionEnabled ("bottom_bar_pref");

			if (erasdust == null) {
				erasdust = Typeface.CreateFromAsset (Activity.Assets, "erasdust.ttf");
			}

			setChalkFont ();

			// All three handlers are registered with this fragment as recipient and removed in
			// OnDestroy; the two refresh signals may arrive off the UI thread, hence
			// refreshViewInUIThread.
			MSG.Default.Register<RefreshHubSignal>(this, false, action => {
				refreshViewInUIThread ();
			});

			MSG.Default.Register<RefreshProfilesSignal>(this, false, action => {
				refreshViewInUIThread ();
			});

			MSG.Default.Register<AppInitialised>(this, false, action => {
				appInitialised ();
			});

			// Before initialisation the view model stays null; refreshView fetches it later and
			// OnCreateView hides the summary rows in the meantime.
			if (SpendingTrackerApp.Instance.Initialised) {
				viewModel = SimpleIoc.Default.GetInstance<HubViewModel> ();
			}

			if (Utils.isTablet ()) {
				// New Fragments will only be added as a child fragment of TabActivity if the
				// ReportsFragment is not already in place - this is handled by the TabActivity
				// when the bottom_bar_pref is disabled at start up.
				if (Utils.optionEnabled ("bottom_bar_pref") || reportsFragment == null) {

					// A ReportsFragment already held by the child manager, as after recreation, is
					// reused instead of adding a second one into the same container.
					AndroidX.Fragment.App.Fragment embeddedReportsFragment = ChildFragmentManager.Fragments.FirstOrDefault ();
					if (embeddedReportsFragment != null && embeddedReportsFragment is ReportsFragment) {
						reportsFragment = (ReportsFragment)embeddedReportsFragment;
						ChildFragmentManager.BeginTransaction ().Replace (Resource.Id.reports_fragment, reportsFragment).Commit ();
					}
					else {
						reportsFragment = new ReportsFragment (true);
						ChildFragmentManager.BeginTransaction ().Add (Resource.Id.reports_fragment, reportsFragment).Commit ();
					}
				}
			}
			
			HasOptionsMenu = true;

			// Ensures the first OnResume performs a refresh even if no signal has arrived.
			refresh = true;
		}

		public override void OnDestroy ()
		{
			MSG.Default.Unregister<RefreshHubSignal> (this);
			MSG.Default.Unregister<RefreshProfilesSignal> (this);
			MSG.Default.Unregister<AppInitialised> (this);

			base.OnDestroy ();
		}

		public override void OnPause ()
		{
			paused = true;
			
			base.OnPause ();
		}

		public override void OnResume ()
		{
			paused = false;
		
			base.OnResume ();

			// Reattaching the adapter on resume lets the list show its existing data before any
			// new refresh builds a fresh adapter.
			if (adapter != null)
				recyclerView.SetAdapter (adapter);

			if (refresh)
				refreshView ();

			// The backup failure status is removed as soon as it is read, so its warning is shown
			// at most once.
			var autoBackupFailStatus = (string)Utils.getOptionValueForKey ("auto_backup_fail_warning");
			if (autoBackupFailStatus != null) {
				Utils.removeOptionValueForKey ("auto_backup_fail_warning");
				var warning = "";
				if (autoBackupFailStatus == "insufficient_space")
					warning = "Auto Backups are failing since your Dropbox Account does not have enough free space. Please free up some space in your account to resolve this.";
				else if (autoBackupFailStatus == "missing_token")
					warning = "Auto Backups are failing since the app does not appear to be linked to Dropbox. Please check the 'Settings -> Auto Backup' area.";
				else if (autoBackupFailStatus == "invalid_access_token")
					warning = "Auto Backups are failing since the link to Dropbox appears to be broken. Please check the 'Settings -> Auto Backup' area.";

				ViewModelLocator.AlertService.showAsync (warning, AlertType.Warning);
			}
		}

		public override void OnStop ()
		{
			base.OnStop ();

			// Hint state depends on profile and option data that are only usable after
			// initialisation.
			if (!SpendingTrackerApp.Instance.Initialised)
				return;

			// If any of the hints have not been shown yet then allow the hints to be
			// shown again.
			if (!(HintHandler.Instance.hintShown ("hint_spending") &&
			    HintHandler.Instance.hintShown ("hint_date") &&
			    (Utils.isTablet () || HintHandler.Instance.hintShown ("hint_rotate")) &&
			    (!ProfileManager.Instance.hasMultipleAccounts () || HintHandler.Instance.hintShown ("hint_profiles")) &&
			    (!Utils.optionEnabled ("new_time_period") || HintHandler.Instance.hintShown ("hint_new_time_period")))) {
				// Clearing the inherited hintShown flag lets the next showHints pass try the
				// remaining hints again.
				hintShown = false;
			}
		}

		public override void OnStart ()
		{
			base.OnStart ();

		}

		public override Android.Views.View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View v;
			
			// Resetting here forces showHints to recompute the list height for the new layout,
			// which may differ after rotation.
			categoriesCount = -1;

			// Tablets choose a landscape or portrait layout; phones use one layout for both.
			if (Utils.isTablet ()) {
				if (Utils.isLandscape ()) {
					v = inflater.Inflate (Resource.Layout.summary_tablet, container, false);
				}
				else {
					v = inflater.Inflate (Resource.Layout.summary_tablet_portrait, container, false);
				}
			}
			else {
				v = inflater.Inflate (Resource.Layout.summary, container, false);
			}

			summaryLayout = v.FindViewById (Resource.Id.summary);
			progressLayout = v.FindViewById (Resource.Id.progress_layout);
			progress = (ProgressBar)v.FindViewById (Resource.Id.progress);
			previous = v.FindViewById (Resource.Id.previous);
			next = v.FindViewById (Resource.Id.next);
			incomeLabel = (TextView)v.FindViewById (Resource.Id.income_label);
			income = (TextView)v.FindViewById (Resource.Id.income);
			var expenseLabel = (TextView)v.FindViewById (Resource.Id.expense_label);
			expense = (TextView)v.FindViewById (Resource.Id.expense);
			budgetCarryOver = (TextView)v.FindViewById (Resource.Id.budget_carry_over);
			carryOver = (TextView)v.FindViewById (Resource.Id.carry_over);
			transfer = (TextView)v.FindViewById (Resource.Id.transfer);
			var balanceRemainLabel = (TextView)v.FindViewById (Resource.Id.balance_label_remaining);
			balanceLabel = (TextView)v.FindViewById (Resource.Id.balance_label);
			balance = (TextView)v.FindViewById (Resource.Id.balance);
			accountName = (TextView)v.FindViewById (Resource.Id.account_name);
			accountNameTablet = (TextView)v.FindViewById (Resource.Id.account_name_tablet);
			
			Button expenseButton = (Button)v.FindViewById (Resource.Id.expense_button);
			expenseButton.Click += new EventHandler (addExpense);
			Button incomeButton = (Button)v.FindViewById (Resource.Id.income_button);
			incomeButton.Click += new EventHandler (addIncome);

			// Until a view model exists the rows, gaps and buttons are hidden; refreshView makes
			// the same set visible again on its first run.
			if (viewModel == null) {
				accountName.Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.income_summary_gap).Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.budget_carry_over_gap).Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.expense_summary_gap).Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.sep1).Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.carry_over_gap).Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.transfer_gap).Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.sep1_gap).Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.summary_balance_gap).Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.summary_gap).Visibility = ViewStates.Invisible;
				v.FindViewById (Resource.Id.buttons).Visibility = ViewStates.Invisible;
			}

			// Missing core views are reported with the device type and which views were null, and
			// the method carries on without stopping.
			if (summaryLayout == null || next == null || accountName == null || (Utils.isTablet () && accountNameTablet == null)) {
				if (Utils.crashReportingEnabled ()) {
					var error = new Exception ();
					var errorAttributes = new Dictionary<string,string> ();
					errorAttributes.Add ("isTablet", Utils.isTablet () ? "true" : "false");
					errorAttributes.Add ("summaryLayout", summaryLayout == null ? "null" : "not null");
					errorAttributes.Add ("next", next == null ? "null" : "not null");
					errorAttributes.Add ("accountName", accountName == null ? "null" : "not null");
					errorAttributes.Add ("accountNameTablet", accountNameTablet == null ? "null" : "not null");
			
					Crashes.TrackError (error, errorAttributes);
				}
			}
			// Previous and next are styled only when the layout provides them as buttons; on
			// tablets the in-layout arrows are hidden and the toolbar arrows take their place.
			if (previous is Button) {
				((Button)previous).Typeface = erasdust;
				((Button)next).Typeface = erasdust;

				if (Utils.isTablet ()) {
					View toolbar = v.FindViewById (Resource.Id.toobar);
					if (toolbar == null && Utils.crashReportingEnabled ()) {
						var error = new Exception ();
						var errorAttributes = new Dictionary<string,string> ();
						errorAttributes.Add ("isTablet", Utils.isTablet () ? "true" : "false");
						errorAttributes.Add ("toolbar", toolbar == null ? "null" : "not null");
			
						Crashes.TrackError (error, errorAttributes);
					}
					previous.Visibility = ViewStates.Gone;
					next.Visibility = ViewStates.Gone;
					previous = toolbar.FindViewById (Resource.Id.previous_toolbar);
					next = toolbar.FindViewById (Resource.Id.next_toolbar);

					var layoutParams = (ViewGroup.MarginLayoutParams)progressLayout.LayoutParameters;
					layoutParams.TopMargin = Utils.getDP (20);
				}
				// The arrows stay disabled until refreshView enables them, so no period change is
				// made before data exists.
				previous.Enabled = false;
				next.Enabled = false;
			}
			
			// The secondary track is filled to 100 so it forms the full bar behind the animated
			// primary progress.
			progress.SecondaryProgress = 100;
			
			// On tablets the summary text is hidden and the buttons lose their bottom margin to
			// close the gap it leaves.
			if (v.FindViewById (Resource.Id.summary_text) != null && Utils.isTablet ()) {
				v.FindViewById (Resource.Id.summary_text).Visibility = ViewStates.Gone;
				ViewGroup.MarginLayoutParams layoutParams =
					(ViewGroup.MarginLayoutParams)v.FindViewById (Resource.Id.buttons).LayoutParameters;
				layoutParams.BottomMargin = 0;
			}
			
			recyclerView = (RecyclerView)v.FindViewById (Android.Resource.Id.List);
			if (recyclerView == null && Utils.crashReportingEnabled ()) {
				var error = new Exception ();
				var errorAttributes = new Dictionary<string,string> ();
				errorAttributes.Add ("isTablet", Utils.isTablet () ? "true" : "false");
				errorAttributes.Add ("recyclerView", recyclerView == null ? "null" : "not null");
			
				Crashes.TrackError (error, errorAttributes);
			}
			// HasFixedSize tells the RecyclerView its size does not depend on adapter content; the
			// height itself is set explicitly in showHints.
			recyclerView.HasFixedSize = true;
			recyclerView.SetLayoutManager (new LinearLayoutManager (this.Activity));

			// The scroll bar should not appear in Android 9 onwards
			if ((int)Build.VERSION.SdkInt >= 28) {
				ViewGroup.MarginLayoutParams layoutParams =
					(ViewGroup.MarginLayoutParams)recyclerView.LayoutParameters;
				layoutParams.RightMargin = Utils.getDP (8);
			}
			
			// These field references point at the toolbar arrows on tablets, because previous and
			// next were reassigned above.
			previous.Click += new EventHandler (previousPeriod);
			next.Click += new EventHandler (nextPeriod);

			// Only tablets get the date button, blackboard background and account switcher inside
			// this layout; on phones OnPrepareOptionsMenu finds the date button in the action bar.
			if (Utils.isTablet ()) {
				arrangeLayoutForTabs (v);
				
				dateRange = (Button)v.FindViewById (Resource.Id.date);
				var bg = SpendingTrackerApp.Instance.getBlackboardBackground ();
				// Below API 16 the Background property is not available, so the older
				// SetBackgroundDrawable call is used.
				if ((int)Build.VERSION.SdkInt < 16) {
					summaryLayout.SetBackgroundDrawable (new RoundedImage(bg, 20, 0));
				}
				else {
					summaryLayout.Background = new RoundedImage(bg, 20, 0);
				}
				
				if (dateRange == null && Utils.crashReportingEnabled ()) {
					var error = new Exception ();
					var errorAttributes = new Dictionary<string,string> ();
					errorAttributes.Add ("isTablet", Utils.isTablet () ? "true" : "false");
					errorAttributes.Add ("dateRange", dateRange == null ? "null" : "not null");
			
					Crashes.TrackError (error, errorAttributes);
				}
				dateRange.Enabled = false;
				// Removing the handler before adding it means a repeat call on the same button
				// leaves one subscription, since delegates for the same target and method compare
				// equal.
				dateRange.Click -= new EventHandler (((TabActivity)Activity).dateRange_Click);
				dateRange.Click += new EventHandler (((TabActivity)Activity).dateRange_Click);

				switchAccounts = (ImageButton)v.FindViewById (Resource.Id.switch_accounts_tablet);
				if (switchAccounts == null && Utils.crashReportingEnabled ()) {
					var error = new Exception ();
					var errorAttributes = new Dictionary<string,string> ();
					errorAttributes.Add ("isTablet", Utils.isTablet () ? "true" : "false");
					errorAttributes.Add ("switchAccounts", switchAccounts == null ? "null" : "not null");
			
					Crashes.TrackError (error, errorAttributes);
				}
				// The switcher stays hidden and disabled until refreshView knows whether there are
				// multiple accounts.
				switchAccounts.Enabled = false;
				switchAccounts.Visibility = ViewStates.Gone;
				switchAccounts.SetImageResource (Resource.Drawable.people);
				// The dialog opens with the current filter profile preselected; choosing a row
				// sets the filter profile through AccountsCallback, which gets no activity here so
				// it does not invalidate the options menu.
				switchAccounts.Click += (s, e) => {
					var profilesViewModel = SimpleIoc.Default.GetInstance<ProfilesViewModel>();

					var selected = profilesViewModel.FilterProfiles.IndexOf (profilesViewModel.FilterProfile);
					var accounts = profilesViewModel.FilterProfiles.Select (x => x.Name).ToList ();

					new MaterialDialog (Activity, MaterialDialog.DEFAULT_BEHAVIOR)
						.Title (null, "Switch Account")
						.ListItemsSingleChoice (res: null,
						                        items: Utils.toJavaStrings (accounts),
						                        disabledIndices: new int[0],
						                        initialSelection: selected,
						                        waitForPositiveButton: false,
						                        selection: new AccountsCallback (profilesViewModel))
						.NegativeButton (null, "Cancel", null)
						.Show ();
				};
			}
			
			// Set after inflation so that the resumed or newly shown view is refreshed with
			// current data.
			refresh = true;

			return v;
		}

		/// <summary>
		/// Moves the toolbar within the summary container so it sits above or below the summary
		/// according to the bottom bar option.
		/// </summary>
		private void arrangeLayoutForTabs (View view)
		{
			// In landscape, with 3 children and the toolbar first, disabling the bottom bar
			// removes it to leave 2 and re-adds it at index 2, the end, because childCount still
			// holds the count from before removal.
			if (Utils.isLandscape ()) {
				LinearLayout summaryContainer = (LinearLayout)view.FindViewById (Resource.Id.summary_container);
				View toolbar = summaryContainer.FindViewById (Resource.Id.toobar);
				View child = summaryContainer.GetChildAt (0);
				int childCount = summaryContainer.ChildCount;
				if (child.Id != Resource.Id.toobar &&
				    Utils.optionEnabled ("bottom_bar_pref")) {
					summaryContainer.RemoveView (toolbar);
					summaryContainer.AddView (toolbar, 0);
					childCount = summaryContainer.ChildCount;
				}
				else if (child.Id == Resource.Id.toobar && 
				         !Utils.optionEnabled ("bottom_bar_pref")) {
					summaryContainer.RemoveView (toolbar);
					summaryContainer.AddView (toolbar, childCount - 1);
				}
			}
			else {
				// In portrait the first child is moved to index 1 when it does not match the
				// option, so the accounts row or toolbar swaps into second place.
				LinearLayout summaryContainer = (LinearLayout)view.FindViewById (Resource.Id.summary_container);
				View child = summaryContainer.GetChildAt (0);
				if ((child.Id == Resource.Id.accounts && Utils.optionEnabled ("bottom_bar_pref")) ||
				    (child.Id == Resource.Id.toobar && !Utils.optionEnabled ("bottom_bar_pref"))) {
					summaryContainer.RemoveView (child);
					summaryContainer.AddView (child, 1);
				}
			}
		}
		
		/// <summary>
		/// Runs on each layout pass from the base class, and does two jobs: sizing the category
		/// list to fit, then showing any pending hints.
		/// </summary>
		protected override void showHints (object sender, System.EventArgs e)
		{
			// Skips all work for a fragment that is not currently shown to the user.
			if (!IsVisible || !UserVisibleHint || IsHidden) {
				return;
			}

			// Bit of a hack here to work out when the layout has been rendered so we can get the exact height of
			// categories BEFORE rendering and setting the preferred height.
			// The layout stuff in general is crap IMO :)
			if (categories != null) {
				var newSummaryHeight = summaryLayout.Height;
				var newCategoriesCount = categories.Count;
				// Reset the preferred height for the list which depends on which layout is showing
				if (newSummaryHeight != summaryHeight ||
				    newCategoriesCount != categoriesCount) {
					var defaultSummaryHeight = DEFAULT_SUMMARY_HEIGHT;
					// Tablets get 25 dp more list room; visible carry-over and transfer rows take
					// 68 dp together or 32 dp alone, and a budget carry-over row takes 30 dp.
					var defaultMaxListHeight = DEFAULT_MAX_LIST_HEIGHT + (Utils.isTablet () ? 25 : 0);
					
					if (carryOver != null && transfer != null)
						defaultMaxListHeight -= 68;
					else if (carryOver != null || transfer != null)
						defaultMaxListHeight -= 32;
					if (budgetCarryOver != null)
						defaultMaxListHeight -= 30;
					
					var separatorHeight = (int)Resources.GetDimension (Resource.Dimension.separator_height);
					// Extra pixels the summary area has beyond its 311 dp baseline are added to
					// the list allowance, while denser screens and larger font scales take some
					// back.
					var height = newSummaryHeight - Utils.getDP (defaultSummaryHeight);
					var max = Utils.isHdpi () ? 15 :
							  Utils.isXhdpi () ? 30 :
					        	  Utils.isXxhdpi () ? 45 :
					          	  Utils.isXxxhdpi () ? 60 : 0;
					var fontOffset = 0;
					var currentFont = Activity.Resources.Configuration.FontScale;
					if (currentFont > 1.0f) {
						// For a font scale of 1.3 the offset is (0.3 × 10 × 10) = 30 dp, converted
						// to pixels.
						fontOffset = Utils.getDP ((currentFont - 1.0f) * 10.0f * 10.0f);
					}
					var dynamicMax = Utils.getDP (defaultMaxListHeight) + height - max - fontOffset;
					// The list asks for one separator height per category plus 2 dp, but never
					// more than the dynamic maximum; say a 40 px row, 3 categories and 4 px give
					// 124 px, cut to 100 if dynamicMax is 100.
					var reqHeight = Math.Min (dynamicMax, (separatorHeight * newCategoriesCount + Utils.getDP (2)));
					// A negative maximum, possible when many rows are visible on a short screen,
					// is clamped to zero height.
					if (reqHeight < 0)
						reqHeight = 0;
					recyclerView.LayoutParameters.Height = reqHeight;
					recyclerView.RequestLayout ();
					// Storing both values means the next pass skips the resize unless something
					// changes.
					summaryHeight = newSummaryHeight;
					categoriesCount = newCategoriesCount;

					// Accessibility Large fonts cause controls to overlap
					if (currentFont > 1.1) {
						var density = Resources.DisplayMetrics.Density;
						float inc = Resources.GetDimension (Resource.Dimension.large);
						var largeFontReduce = 2;
						if (currentFont >= 1.5) {
							largeFontReduce = 5;
						}
						else if (currentFont >= 1.4) {
							largeFontReduce = 4;
						}
						else if (currentFont >= 1.3) {
							largeFontReduce = 3;
						}
						// The pixel dimension is divided by font scale and density to get an
						// unscaled size, because setting TextSize applies the font scale again.
						var per = (inc / currentFont / density);
						((Button)View.FindViewById (Resource.Id.expense_button)).TextSize = per - largeFontReduce;
						((Button)View.FindViewById (Resource.Id.income_button)).TextSize = per - largeFontReduce;
						inc = Resources.GetDimension (Resource.Dimension.summary_text);
						per = (inc / currentFont / density);
						((TextView)View.FindViewById (Resource.Id.summary_text)).TextSize = per - largeFontReduce;
					}
				}
			}

			// Hints wait until the tablet date and switch views or the phone menu lookup are in
			// place, and are skipped once shown.
			if (hintShown || switchAccounts == null || dateRange == null)
				return;

			showHints ();
		}

		/// <summary>
		/// Each hint is tried only after the hints before it have been shown: spending first, then
		/// rotate on phones, then the date hint, then either the new period notice or the account
		/// switch hint.
		/// </summary>
		private void showHints ()
		{
			if (View == null || !UserVisibleHint)
				return;

			if (HintHandler.Instance.hintShown ("hint_date") && SpendingTrackerApp.Instance.Initialised) {

				// The option is cleared before showing the notice so that a new period is
				// announced once.
				if (Utils.optionEnabled ("new_time_period")) {
					Utils.setOptionValueForKey ("new_time_period", false);
					// Example text for a monthly period reads that a new month has started and
					// previous months can be viewed with the arrows.
					var hint = string.Format ("A new {0} has started so the totals have been reset.\n\nYou can view the data for previous {1} by using the arrow buttons.", DateUtils.getPeriodText ().ToLower (), DateUtils.getPeriodsText ().ToLower ());
					// On tablets the bubble points at the toolbar arrow, with position and offset
					// depending on whether the bottom bar is enabled.
					if (Utils.isTablet ()) {
						HintHandler.Instance.showHint ("hint_new_time_period", 280, 250,
														hint,
														Utils.optionEnabled ("bottom_bar_pref") ? SpeechBubble.Position.TopLeft : SpeechBubble.Position.BottomLeft,
														previous,
														Utils.optionEnabled ("bottom_bar_pref") ? SpeechBubble.Position.RightMiddle : SpeechBubble.Position.TopRight,
														Utils.optionEnabled ("bottom_bar_pref") ? 5 : 50);
					} else {
						HintHandler.Instance.showHint ("hint_new_time_period", 280, 250,
													 hint,
														SpeechBubble.Position.TopMiddle, View.FindViewById (Resource.Id.previous), SpeechBubble.Position.BottomMiddle, 8);
					}
				}
				// Phones use the menu button for this so if that hasn't been drawn then the positioning wont be correct
				// so wait until later.
				else if (ProfileManager.Instance.hasMultipleAccounts () &&
					 (!Utils.isTablet () || switchAccountsMenuItemView != null)) {
					// On tablets the hint is shown a second later on the UI thread, and skipped if
					// the view has gone or is no longer visible by then.
					if (Utils.isTablet ()) {
						Task.Run (async () => {
							await Task.Delay (TimeSpan.FromSeconds (1));
							if (SpendingTrackerApp.Instance.CurrentActivity != null)
								SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread (() => {
									if (View == null || !UserVisibleHint) {
										return;
									}

									HintHandler.Instance.showHint ("hint_profiles", 200, 150,
																 "You can switch between Accounts by tapping on this button",
																	Utils.optionEnabled ("bottom_bar_pref") ? SpeechBubble.Position.TopRight : SpeechBubble.Position.AboveCenter, switchAccounts, Utils.optionEnabled ("bottom_bar_pref") ? SpeechBubble.Position.BottomLeft : SpeechBubble.Position.TopLeft, 10);
								 });
						});
					}
					else {
						HintHandler.Instance.showHint ("hint_profiles", 200, 150,
													 "You can switch between Accounts by tapping on this button",
													 SpeechBubble.Position.TopRight, switchAccountsMenuItemView, SpeechBubble.Position.BottomLeft, 10);
					}
				}
				else
					return;
			}

			// The date hint needs the spending hint shown and, on phones, the rotate hint too, so
			// it follows them.
			if (HintHandler.Instance.hintShown ("hint_spending")) {
				if (Utils.isTablet () || HintHandler.Instance.hintShown ("hint_rotate")) {
					var hint = "Tip\n\nYou can quickly switch between Daily, Weekly, Monthly and Yearly Time Periods by tapping the Date button.";
					var position = Utils.isTablet () ? Utils.optionEnabled ("bottom_bar_pref") ? SpeechBubble.Position.LeftMiddle : SpeechBubble.Position.RightMiddle : SpeechBubble.Position.TopLeft;
					var altPosition = Utils.isTablet () && !Utils.optionEnabled ("bottom_bar_pref") ? SpeechBubble.Position.LeftMiddle : SpeechBubble.Position.RightMiddle;
					HintHandler.Instance.showHint ("hint_date", 280, 220,
												 hint,
												 position, dateRange, altPosition, Utils.isTablet () ? 0 : 10);
				}
			}

			// The rotate hint is phone-only and waits until there is at least one category to
			// report on.
			if (!Utils.isTablet () && HintHandler.Instance.hintShown ("hint_spending")) {

				if (viewModel != null && viewModel.Categories.Count > 0) {
					HintHandler.Instance.showHint ("hint_rotate", 280, 200,
									 "Now you have entered some Transactions, you can rotate the device sideways to view a set of Spending Reports.",
					                               SpeechBubble.Position.LeftMiddle, null, SpeechBubble.Position.TopMiddle, 10);
				}
			}

			// Always attempted last; as the first hint in the chain it has no precondition here.
			HintHandler.Instance.showHint ("hint_spending", 300, 250,
				"To get started, simply add your 'Expense' or 'Income' using the buttons below.\n\nYou can also set up your preferred Time Period via the 'Settings'.",
				View.FindViewById (Resource.Id.buttons), SpeechBubble.Position.TopMiddle);

			// Set after any pass that gets this far, so the layout-driven overload stops calling
			// until OnStop clears it.
			hintShown = true;
		}

		[Obsolete]
		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);
			// The action bar custom view carries the phone date button, so it is made visible
			// whenever this fragment supplies the menu.
			if (Activity != null && ((AppCompatActivity)Activity).SupportActionBar != null && ((AppCompatActivity)Activity).SupportActionBar.CustomView != null) {
				((AppCompatActivity)Activity).SupportActionBar.CustomView.Visibility = ViewStates.Visible;
			}
			inflater.Inflate (Resource.Menu.main, menu);
		}

		[Obsolete]
		public override void OnPrepareOptionsMenu (IMenu menu)
		{
			base.OnPrepareOptionsMenu (menu);
			
			// Either can be missing during teardown, in which case the menu is left as the base
			// class prepared it.
			if (Activity == null || menu == null)
				return;
		
			var actionBar = ((AppCompatActivity)Activity).SupportActionBar;
			View toolbar = null;
			if (actionBar != null) {
				toolbar = actionBar.CustomView;
			}

			// On phones the date button lives in the action bar and is reacquired on each
			// preparation, disabled until data is ready.
			if (toolbar != null) {
				if (!Utils.isTablet ()) {
					dateRange = (Button)toolbar.FindViewById (Resource.Id.date);
					dateRange.Enabled = false;
				}
			}

			// The switch item starts hidden and tinted; it is shown later only on phones with more
			// than one account.
			switchAccountsMenuItem = menu.FindItem (Resource.Id.switch_accounts);
			if (switchAccountsMenuItem != null) {
				switchAccountsMenuItem.SetVisible (false);
				switchAccountsMenuItem.SetIcon (Utils.tintDrawable (switchAccountsMenuItem.Icon, Resource.Color.icon_tint));
			}

			// Before initialisation group 0 is disabled and nothing else is configured.
			if (!SpendingTrackerApp.Instance.Initialised) {
				menu.SetGroupEnabled (0, false);
				return;
			}

			menu.SetGroupEnabled (0, true);
			
			if (switchAccountsMenuItem != null) {
				if (toolbar != null) {
					if (Utils.isTablet ()) {
						switchAccountsMenuItem.SetVisible (false);
					}
					else {
						dateRange = (Button)toolbar.FindViewById (Resource.Id.date);
						dateRange.Enabled = true;
						if (viewModel != null) {
							dateRange.Text = viewModel.Title;
						}
						switchAccountsMenuItem.SetVisible (ProfileManager.Instance.hasMultipleAccounts ());
					}
				}
				
				// A profile without a colour uses the default icon tint; otherwise the icon is
				// tinted with the profile colour.
				if (ProfileManager.Instance.ActiveProfile.Colour == null) {
					switchAccountsMenuItem.SetIcon (Utils.tintDrawable (switchAccountsMenuItem.Icon, Resource.Color.icon_tint));
				}
				else {
					Drawable drawable = switchAccountsMenuItem.Icon;
					// Mutate gives this icon its own drawable state, so the colour filter does not
					// change other uses of the same drawable.
					drawable.Mutate ();
					var colour = Utils.getColourFromString (ProfileManager.Instance.ActiveProfile.Colour);
					drawable.SetColorFilter (BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat (colour.Value,
					                                                                                       BlendModeCompat.SrcAtop));
				}
			}
			
			// hintShown is set first so later menu preparations do not queue more lookups; the
			// short delay lets the menu item view exist before it is looked up for the hint
			// bubble.
			if (!Utils.isTablet () && !hintShown) {
				hintShown = true;
				Task.Run (async () => {
					await Task.Delay (TimeSpan.FromSeconds (0.01));
					if (SpendingTrackerApp.Instance.CurrentActivity != null)
						SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread (() => {
								if (Activity != null) {
									switchAccountsMenuItemView = ((Activity)Activity).FindViewById (Resource.Id.switch_accounts);
									showHints ();
								}
							});
				});
			}

			// Covers the case where the menu is prepared before any refresh has completed.
			if (!refreshed)
				refreshView ();
		}
		
		/// <summary>
		/// A missing font option counts as chalk, the default.
		/// </summary>
		private bool isChalkFont ()
		{
			var font = (string)Utils.getOptionValueForKey ("summary_font_pref");
			return font == null || font == "chalk";
		}
		
		/// <summary>
		/// Any option other than chalk is used as a font family name; chalk or no option keeps the
		/// asset font.
		/// </summary>
		private void setChalkFont ()
		{
			chalkFont = erasdust;
			var option = (string)Utils.getOptionValueForKey ("summary_font_pref");
			if (option != null && option != "chalk") {
				chalkFont = Typeface.Create (option, TypefaceStyle.Normal);
			}
		}
		
		/// <summary>
		/// Must run after configureDynamicRows, because it styles only the carry-over, budget
		/// carry-over and transfer rows that method left non-null.
		/// </summary>
		private void applyChalkFont ()
		{
			var density = Resources.DisplayMetrics.Density;
			var currentFont = Context.Resources.Configuration.FontScale;
			// Fonts other than chalk are set 3 sp smaller; say a 36 px dimension at density 2 and
			// scale 1 gives 18, becoming 15.
			var changeOffset = isChalkFont () ? 0 : 3;
			var labelSize = (int)Math.Round (Resources.GetDimension (Resource.Dimension.larger) / currentFont / density );
			var sizeSize = (int)Math.Round (Resources.GetDimension (Resource.Dimension.medium) / currentFont / density );
			var accountSize = (int)Math.Round (Resources.GetDimension (Resource.Dimension.small) / currentFont / density);
			var balanceSize = (int)Math.Round (Resources.GetDimension (Resource.Dimension.large_medium) / currentFont / density);
			var summarySize = (int)Math.Round (Resources.GetDimension (Resource.Dimension.summary_text) / currentFont / density);
			var largeSize = (int)Math.Round (Resources.GetDimension (Resource.Dimension.large) / currentFont / density);

			labelSize -= changeOffset;
			sizeSize -= changeOffset;
			accountSize -= changeOffset;
			balanceSize -= changeOffset;
			summarySize -= changeOffset;
			largeSize -= changeOffset;

			incomeLabel.Typeface = chalkFont;
			incomeLabel.TextSize = labelSize;
			income.Typeface = chalkFont;
			income.TextSize = labelSize;
			((TextView)View.FindViewById (Resource.Id.expense_label)).Typeface = chalkFont;
			((TextView)View.FindViewById (Resource.Id.expense_label)).TextSize = labelSize;
			expense.Typeface = chalkFont;
			expense.TextSize = labelSize;
			if (carryOver != null) {
				((TextView)View.FindViewById (Resource.Id.carry_over_label)).Typeface = chalkFont;
				((TextView)View.FindViewById (Resource.Id.carry_over_label)).TextSize = labelSize;
				carryOver.Typeface = chalkFont;
				carryOver.TextSize = labelSize;
			}
			// The budget carry-over row gets the font but keeps its layout text size.
			if (budgetCarryOver != null) {
				((TextView)View.FindViewById (Resource.Id.budget_carry_over_label)).Typeface = chalkFont;
				budgetCarryOver.Typeface = chalkFont;
			}
			if (transfer != null) {
				((TextView)View.FindViewById (Resource.Id.transfer_label)).Typeface = chalkFont;
				((TextView)View.FindViewById (Resource.Id.transfer_label)).TextSize = labelSize;
				transfer.Typeface = chalkFont;
				transfer.TextSize = labelSize;
			}
			((TextView)View.FindViewById (Resource.Id.balance_label_remaining)).Typeface = chalkFont;
			((TextView)View.FindViewById (Resource.Id.balance_label_remaining)).TextSize = balanceSize;
			balanceLabel.Typeface = chalkFont;
			balanceLabel.TextSize = sizeSize;
			balance.Typeface = chalkFont;
			balance.TextSize = sizeSize;
			accountName.Typeface = chalkFont;
			accountName.TextSize = accountSize;
			((Button)View.FindViewById (Resource.Id.expense_button)).Typeface = chalkFont;
			((Button)View.FindViewById (Resource.Id.expense_button)).TextSize = largeSize;
			((Button)View.FindViewById (Resource.Id.income_button)).Typeface = chalkFont;
			((Button)View.FindViewById (Resource.Id.income_button)).TextSize = largeSize;
			if (View.FindViewById (Resource.Id.summary_text) != null) {
				((TextView)View.FindViewById (Resource.Id.summary_text)).Typeface = chalkFont;
				((TextView)View.FindViewById (Resource.Id.summary_text)).TextSize = summarySize;
			}
		}
		
		/// <summary>
		/// Runs when the app reports initialisation, filling the view only if no refresh has
		/// completed yet.
		/// </summary>
		private void appInitialised ()
		{
			if (!refreshed)
				refreshViewInUIThread ();
		}
		
		/// <summary>
		/// Message handlers may run off the UI thread; view updates must be posted to it, and
		/// nothing happens once the fragment is detached.
		/// </summary>
		private void refreshViewInUIThread ()
		{
			if (Activity == null)
				return;

			((Activity)Activity).RunOnUiThread (() => { refreshView (); });
		}
		
		/// <summary>
		/// Builds the whole summary from the view model; returns early and sets refresh when paused
		/// or without a view, so OnResume repeats the call.
		/// </summary>
		private void refreshView ()
		{
			if (paused || View == null) {
				refresh = true;
				return;
			}
			
			if (!SpendingTrackerApp.Instance.Initialised)
				return;

			// A call that arrives while another refresh is running returns without waiting for it
			// or queueing another.
			lock (mutex) {
				if (refreshing)
					return;
					
				refreshing = true;
			}
			
			Utils.logDebug ("SummaryFragment.refreshView " + (Utils.isUIThread () ? "UI thread" : "non UI thread"));
			
			// Set before the work so that OnPrepareOptionsMenu and appInitialised do not start
			// another first refresh.
			refreshed = true;
			refresh = false;

			((TabActivity)Activity).gatherConsentAndLoadAd ();

			// The first refresh after initialisation fetches the view model and reveals the rows
			// hidden in OnCreateView.
			if (viewModel == null) {
				viewModel = SimpleIoc.Default.GetInstance<HubViewModel> ();
				accountName.Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.income_summary_gap).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.budget_carry_over_gap).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.expense_summary_gap).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.sep1).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.carry_over_gap).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.transfer_gap).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.sep1_gap).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.summary_balance_gap).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.summary_gap).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.buttons).Visibility = ViewStates.Visible;
			}

			View.FindViewById (Resource.Id.income_empty).Visibility = ViewStates.Gone;
			
			// Phones show the account name in the summary only with multiple accounts; tablets
			// always hide this view and use accountNameTablet.
			accountName.Visibility = ProfileManager.Instance.hasMultipleAccounts () && !Utils.isTablet () ? ViewStates.Visible : ViewStates.Gone;
			
			previous.Enabled = true;
			next.Enabled = true;
			
			if (Utils.isTablet ()) {
				accountNameTablet.Text = ProfileManager.Instance.ActiveProfile.Name;
				accountNameTablet.Visibility = ProfileManager.Instance.hasMultipleAccounts () && Utils.isTablet () ? ViewStates.Visible : ViewStates.Gone;
				var landscapeLayout = View.FindViewById (Resource.Id.landscape_layout);
				if (landscapeLayout != null) {
					var reportsLayout = View.FindViewById (Resource.Id.reports_fragment);
					var layoutParams = (ViewGroup.MarginLayoutParams)reportsLayout.LayoutParameters;
					// The reports area and summary move up by 10 dp when the account name row
					// takes space, and sit 20 dp down otherwise.
					layoutParams.TopMargin = ProfileManager.Instance.hasMultipleAccounts () ? Utils.getDP (10) : Utils.getDP (20);
				}
				var layoutParams2 = (ViewGroup.MarginLayoutParams)summaryLayout.LayoutParameters;
				layoutParams2.TopMargin = ProfileManager.Instance.hasMultipleAccounts () ? Utils.getDP (10) : Utils.getDP (20);
			}

			categories = viewModel.Categories;
			// Rows are decided before fonts and text are applied, because both only touch the rows
			// left non-null.
			configureDynamicRows ();
			setChalkFont ();
			applyChalkFont ();
			// A new adapter is built around the current categories collection on each refresh.
			adapter = new CategorySummaryAdapter (this, categories);
			recyclerView.SetAdapter (adapter);
			adapter.NotifyDataSetChanged ();
			
			accountName.Text = ProfileManager.Instance.ActiveProfile.Name;
			incomeLabel.Text = viewModel.IncomeLabel;
			income.Text = viewModel.Income;
			expense.Text = viewModel.Expense;
			if (carryOver != null) {
				carryOver.Text = viewModel.CarryOver;
			}
			if (budgetCarryOver != null) {
				// The budget carry-over row shows the same CarryOver value as the plain carry-over
				// row; configureDynamicRows ensures at most one of them is set.
				budgetCarryOver.Text = viewModel.CarryOver;
			}
			if (transfer != null) {
				transfer.Text = viewModel.Transfer;
			}
			balanceLabel.Text = viewModel.BalanceLabel;
			
			var animateBalance = Utils.optionEnabled ("animateBalance");
			// The animation counts from the last shown balance to the new one over 750 ms; without
			// it the formatted value is set at once.
			if (animateBalance) {
				balance.Text = Utils.formatBalance (previousBalance);
				var anim = new TextViewAnimation(balance, previousBalance, viewModel.PeriodSummary.Balance);
				anim.Duration = 750;
				balance.StartAnimation(anim);
			}
			else {
				balance.Text = viewModel.Balance;
			}
			
			// Stored for the next refresh to animate from.
			previousBalance = viewModel.PeriodSummary.Balance;

			if (dateRange != null) {
				dateRange.Enabled = true;
				dateRange.Text = viewModel.Title;
			}
			
			// The next arrow is hidden when the time period view model reports no next period.
			showNext (next);

			if (switchAccounts != null) {
				switchAccounts.Enabled = true;
				// The switcher appears only with multiple accounts and is tinted white or in the
				// active profile colour.
				switchAccounts.Visibility = ProfileManager.Instance.hasMultipleAccounts () ? ViewStates.Visible : ViewStates.Gone;
				if (ProfileManager.Instance.ActiveProfile.Colour == null) {
					switchAccounts.SetColorFilter (Utils.getColour(Resource.Color.white));
				}
				else {
					switchAccounts.SetColorFilter (Utils.getColourFromString (ProfileManager.Instance.ActiveProfile.Colour).Value);
				}
			}

			// Income offset is scaled to a percentage, so an offset of 0.42 animates the bar from
			// its previous value to 42.
			var anim2 = new ProgressBarAnimation (progress, previousProgress, (float)viewModel.IncomeOffset * 100);
			anim2.Duration = 750;
			// After the animation the bar heights are set in dp and its drawable reloaded for the
			// screen density.
			anim2.AnimationEnd += (a, b) => {
				if (Activity != null) {
					var metrics = ((Android.App.Activity)Activity).Resources.DisplayMetrics;
					var densityDpi = (int)metrics.DensityDpi;
					var density = metrics.Density;
					// For larger densities in tablet the programmatically set height of the progress bar is out
					// by a quarter of pixel. Not exactly sure why.
					var adjustment = (density >= 1.5 || density < 2.0) ? 9 : 8;
					progressLayout.LayoutParameters.Height = Utils.getDP (10);
					progress.LayoutParameters.Height = Utils.getDP (adjustment);
					Drawable d = ResourcesCompat.GetDrawableForDensity (Resources, Resource.Drawable.progress_bar, densityDpi, ((Android.App.Activity)Activity).Theme);
					progress.ProgressDrawable = d;
					progressLayout.RequestLayout ();
					progress.RequestLayout ();
				}
			};
			progress.StartAnimation (anim2);
			// Kept so the next refresh starts its animation from here.
			previousProgress = (float)viewModel.IncomeOffset * 100;
			
			((Android.App.Activity)Activity).InvalidateOptionsMenu ();

			// Cleared outside the lock, allowing the next refresh to proceed.
			refreshing = false;
		}
		
		/// <summary>
		/// Decides which optional rows show, then re-anchors the RelativeLayout rules so the
		/// visible rows stack without gaps.
		/// </summary>
		private void configureDynamicRows ()
		{
			var dp = Utils.getDeviceDPHeight (Activity);

			// All three are reset on every refresh, so a row shown previously disappears unless
			// this pass selects it again.
			carryOver = null;
			budgetCarryOver = null;
			transfer = null;
			// Due to screen visibility issues only list budget carry over or transfer if above threshold
			if (!Utils.isTablet () && dp >= 550) {
				// Values within 0.001 of zero count as zero, so a carry of 0.0005 leaves the row
				// hidden.
				if (viewModel.PeriodSummary.Carry < -0.001 || viewModel.PeriodSummary.Carry > 0.001) {
					// Budget mode and carry-increases-income use the budget carry-over row; other
					// strategies use the plain carry-over row.
					if (StrategyManager.Instance.BudgetMode || StrategyManager.Instance.CarryIncreasesIncome)
						budgetCarryOver = (TextView)View.FindViewById (Resource.Id.budget_carry_over);
					else
						carryOver = (TextView)View.FindViewById (Resource.Id.carry_over);
				}
				if (viewModel.PeriodSummary.Transfer < -0.001 || viewModel.PeriodSummary.Transfer > 0.001) {
					transfer = (TextView)View.FindViewById (Resource.Id.transfer);
				}
			}

			// The expense label is anchored below the budget carry-over row when shown, or below
			// the income gap otherwise.
			if (budgetCarryOver == null) {
				View.FindViewById (Resource.Id.budget_carry_over_gap).Visibility = ViewStates.Gone;
				var lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.expense_label).LayoutParameters;
				lp.AddRule (LayoutRules.Below, Resource.Id.income_summary_gap);
			}
			else {
				View.FindViewById (Resource.Id.budget_carry_over_gap).Visibility = ViewStates.Visible;
				var lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.expense_label).LayoutParameters;
				lp.AddRule (LayoutRules.Below, Resource.Id.budget_carry_over);
			}
			// The next gap, transfer or separator, is anchored below the carry-over gap when that
			// row shows, or directly below sep1.
			if (carryOver == null) {
				View.FindViewById (Resource.Id.carry_over_gap).Visibility = ViewStates.Gone;
				if (transfer == null) {
					var lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.sep1_gap).LayoutParameters;
					lp.AddRule (LayoutRules.Below, Resource.Id.sep1);
				}
				else {
					var lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.transfer_gap).LayoutParameters;
					lp.AddRule (LayoutRules.Below, Resource.Id.sep1);
				}
			}
			else {
				View.FindViewById (Resource.Id.carry_over_gap).Visibility = ViewStates.Visible;
				if (transfer == null) {
					var lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.sep1_gap).LayoutParameters;
					lp.AddRule (LayoutRules.Below, Resource.Id.carry_over_gap);
				}
				else {
					var lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.transfer_gap).LayoutParameters;
					lp.AddRule (LayoutRules.Below, Resource.Id.carry_over_gap);
				}
				// If there are no categories then position the seperator differently so it doesn't overlap the Account Name
				var carryOverGapLp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.carry_over_gap).LayoutParameters;
				// With no categories the carry-over separator moves up 5 dp instead of down 5 dp.
				if (categories.Count == 0) {
					carryOverGapLp.TopMargin = Utils.getDP (-5);
				}
				else {
					carryOverGapLp.TopMargin = Utils.getDP (5);
				}
			}
			// This block sets the final anchor of sep1_gap: below transfer_gap when transfer
			// shows, otherwise below carry_over_gap or sep1.
			if (transfer == null) {
				View.FindViewById (Resource.Id.transfer_gap).Visibility = ViewStates.Gone;
				if (carryOver == null) {
					var lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.sep1_gap).LayoutParameters;
					lp.AddRule (LayoutRules.Below, Resource.Id.sep1);
				}
				else {
					var lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.sep1_gap).LayoutParameters;
					lp.AddRule (LayoutRules.Below, Resource.Id.carry_over_gap);
				}
			}
			else {
				View.FindViewById (Resource.Id.transfer_gap).Visibility = ViewStates.Visible;
				var lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.sep1_gap).LayoutParameters;
				lp.AddRule (LayoutRules.Below, Resource.Id.transfer_gap);
			
				lp = (RelativeLayout.LayoutParams)View.FindViewById (Resource.Id.transfer_gap).LayoutParameters;
				// The transfer gap moves up only when it is the first optional row and there are
				// no categories.
				if (carryOver == null && categories.Count == 0) {
					lp.TopMargin = Utils.getDP (-5);
				}
				else {
					lp.TopMargin = Utils.getDP (5);
				}
			}
		}

		void addExpense (object sender, EventArgs e)
		{
			addTransaction ("expense");
		}
		
		void addIncome (object sender, EventArgs e)
		{
			addTransaction ("income");
		}
		
		/// <summary>
		/// The type string is passed to TransactionActivity as the extra named transaction_type.
		/// </summary>
		private void addTransaction (string transaction_type)
		{
			Intent intent = new Intent (Activity, typeof(TransactionActivity));
			intent.PutExtra ("transaction_type", transaction_type);
			StartActivity (intent);
		}

		void OkClicked (object sender, DialogClickEventArgs e)
		{
			// Choice 0 selects Weekly, 1 Monthly, and any other index Yearly; setting the property
			// changes the shared time period.
			var selected = e.Which == 0 ? "Weekly" : e.Which == 1 ? "Monthly" : "Yearly";
			
			var timePeriodsViewModel = SimpleIoc.Default.GetInstance<TimePeriodsViewModel> ();
			timePeriodsViewModel.TimePeriod = selected;
		}
		
		[Obsolete]
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			int itemId = item.ItemId;
			// Up navigation happens only if the activity declares a parent, but the item counts as
			// handled either way.
			if (itemId == Android.Resource.Id.Home) {
				if (NavUtils.GetParentActivityName ((AppCompatActivity)Activity) != null)
				{
					NavUtils.NavigateUpFromSameTask ((AppCompatActivity)Activity);
				}
				return true;
			}
			else if (itemId == Resource.Id.switch_accounts) {
					var profilesViewModel = SimpleIoc.Default.GetInstance<ProfilesViewModel> ();

					var selected = profilesViewModel.FilterProfiles.IndexOf (profilesViewModel.FilterProfile);
					var accounts = profilesViewModel.FilterProfiles.Select (x => x.Name).ToList ();

					new MaterialDialog (Activity, MaterialDialog.DEFAULT_BEHAVIOR)
						.Title (null, "Switch Account")
						.ListItemsSingleChoice (res: null,
						                        items: Utils.toJavaStrings (accounts),
						                        disabledIndices: new int[0],
						                        initialSelection: selected,
						                        waitForPositiveButton: false,
						                        selection: new AccountsCallback (profilesViewModel, Activity))
						.NegativeButton (null, "Cancel", null)
						.Show ();
				return true;
			}
			else if (itemId == Resource.Id.privacy_policy) {
				// Without a connection an error is shown and the item is still reported as
				// handled.
				if (!Utils.hasInternet ()) {
					ViewModelLocator.AlertService.showAsync ("An internet connection is required to view the Privacy Policy.", AlertType.Error);
					return true;
				}

				Intent intent = new Intent (Activity, typeof(WebViewActivity));
				intent.PutExtra ("url", "http://www.appdeveloper.example/spendingtracker/privacy_policy.html");
				StartActivity (intent);
				return true;
			}
			else
				return base.OnOptionsItemSelected (item);
		}

		/// <summary>
		/// Single-choice callback for the account dialog; the dialog passes the chosen row index as
		/// a boxed integer in the second argument.
		/// </summary>
		private class AccountsCallback : Java.Lang.Object, Kotlin.Jvm.Functions.IFunction3
		{
			ProfilesViewModel profilesViewModel;
			Activity activity;

			public AccountsCallback (ProfilesViewModel profilesViewModel, Activity activity = null)
			{
				this.profilesViewModel = profilesViewModel;
				this.activity = activity;
			}

			public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
			{
				// The index is the row in FilterProfiles, matching the order of the names in the
				// dialog.
				var i = (index as Java.Lang.Integer).IntValue ();

				if (profilesViewModel != null) {
					var profile = profilesViewModel.FilterProfiles[i];
					profilesViewModel.FilterProfile = profile;
				}

				// The activity is optional; only the menu path passes one, to re-run
				// OnPrepareOptionsMenu.
				if (activity != null) {
					((AppCompatActivity)activity).InvalidateOptionsMenu ();
				}

				return null;
			}
		}

		/// <summary>
		/// Used for the next arrow only; the previous arrow is always visible once enabled.
		/// </summary>
		private void showNext (View view)
		{
			view.Visibility = SimpleIoc.Default.GetInstance<TimePeriodsViewModel> ().ShowNextPeriod ? ViewStates.Visible : ViewStates.Gone;
		}
		
		/// <summary>
		/// Arguments are set to an empty bundle; no state is passed in.
		/// </summary>
		public static SummaryFragment newInstance ()
		{
			Bundle args = new Bundle ();
			SummaryFragment fragment = new SummaryFragment ();
			fragment.Arguments = args;
			return fragment;
		}
		
		/// <summary>
		/// Does nothing after detach; otherwise runs the shared time period command, so any refresh
		/// arrives through the messenger rather than here.
		/// </summary>
		public void previousPeriod (object sender, EventArgs e)
		{
			if (Activity == null)
				return;

			var viewModel = SimpleIoc.Default.GetInstance<TimePeriodsViewModel> ();
			viewModel.PreviousPeriodCommand.Execute (null);
		}
		
		public void nextPeriod (object sender, EventArgs e)
		{
			if (Activity == null)
				return;

			var viewModel = SimpleIoc.Default.GetInstance<TimePeriodsViewModel> ();
			viewModel.NextPeriodCommand.Execute (null);
		}
	}
}
