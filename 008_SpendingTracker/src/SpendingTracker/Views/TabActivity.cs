/*
 * Hosts the app's main screen. It picks a layout by device form and orientation, then shows the
 * summary, transactions, reports (tablets only), categories and accounts fragments either in a
 * swipeable tab strip or behind a bottom navigation bar, depending on the "bottom_bar_pref"
 * option. The visible tab is saved as an index on pause and mapped back on the next layout, with
 * translation when the device has switched between tablet and phone form. Purchase, ad, consent
 * and startup events arrive through the MvvmLight messenger, registered in OnCreate and
 * unregistered in OnDestroy. A banner is only created after User Messaging Platform consent allows
 * ads; its listener loads and retries it, inserts it on the first load, and setAdConstraints then
 * reflows the fragment container around it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using Google.Android.Material.Tabs;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics;
using AndroidX.Core.Graphics.Drawable;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;

using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.Callbacks;
using GarlaTix.MaterialDialogs.List;
using Google.Ads.Mediation.Admob;
using Android.Webkit;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Android.Gms.Ads;
using Android.Gms.Ads.Interstitial;
using Microsoft.AppCenter.Crashes;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using GalaSoft.MvvmLight;
using Xamarin.Google.UserMesssagingPlatform;

using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;

namespace SpendingTracker.Views
{
	/// <summary>
	/// Launcher activity that implements the tab, bottom-bar and pager listener interfaces itself,
	/// so the same instance is registered with whichever navigation widget arrangeLayoutForTabs
	/// sets up.
	/// </summary>
	[Activity( Label = "Spending Tracker", MainLauncher = true, WindowSoftInputMode = SoftInput.AdjustPan )]
	[MetaData( "android.app.shortcuts", Resource = "@xml/shortcuts" )]
	public class TabActivity :
		MyFragmentActivity, 
		TabLayout.IOnTabSelectedListener,
		NavigationBarView.IOnItemSelectedListener,
		ViewPager.IOnPageChangeListener
	{
		/// <summary>
		/// Static, so it counts creations across every instance in the process; OnCreate uses it to
		/// request a background garbage collection on every tenth creation.
		/// </summary>
		private static int activityCreations = 0;

		/// <summary>
		/// Assigned only on the tab-strip path of arrangeLayoutForTabs; OnPause,
		/// OnSaveInstanceState and appInitialised check it for null before use.
		/// </summary>
		private TabLayout tabLayout;
		private TabViewPager viewPager;

        /// <summary>
        /// Assigned only on the bottom-bar path of arrangeLayoutForTabs; its selected menu id is
        /// turned back into a tab index by getBottomTabFromId whenever state is saved.
        /// </summary>
        private BottomNavigationView bottomBar;

		/// <summary>
		/// Tag given to whichever fragment the bottom bar places in the content container; each
		/// Replace in OnNavigationItemSelected reuses it.
		/// </summary>
		private static string TAB_FRAGMENT = "tab_fragment";

		/// <summary>
		/// Fragments are kept across tab switches and created lazily; they are nulled together
		/// whenever every fragment is removed after a layout or form change, so the next
		/// arrangement builds fresh ones.
		/// </summary>
		private SummaryFragment summaryFragment;
		private TransactionsFragment transactionsFragment;
		private CategoriesFragment categoriesFragment;
		private ProfilesFragment accountsFragment;
		private ReportsFragment reportsFragment;

		/// <summary>
		/// Tab positions for the current device form. On a tablet the order is Spending 0,
		/// Transactions 1, Reports 2, Categories 3, Accounts 4; on a phone there is no Reports tab,
		/// so REPORTS_TAB is -1, Categories is 2 and Accounts 3. They are evaluated once per
		/// instance.
		/// </summary>
		private int SUMMARY_TAB = 0;
		private int TRANSACTIONS_TAB = 1;
		private int REPORTS_TAB = Utils.isTablet() ? 2 : -1;
		private int CATEGORIES_TAB = Utils.isTablet() ? 3 : 2;
		private int ACCOUNTS_TAB = Utils.isTablet() ? 4 : 3;

		/// <summary>
		/// Holds at most one loaded interstitial; InterstitialAdListener sets it and
		/// displayInterstitial clears it after showing, which is what lets handleAd load another.
		/// </summary>
		private InterstitialAd interstitialAd;
		/// <summary>
		/// Created lazily by loadBannerAd and destroyed when ads are removed or the activity is
		/// destroyed; the ad methods check it for null before use.
		/// </summary>
		private AdView bannerAd;

		/// <summary>
		/// consentRequested stops the consent flow from starting twice and is cleared after a
		/// consent error so a later ConsentMessage can retry. adsInitialised is never reset here,
		/// so loadBannerAd does its work once per instance; it also gates the banner restart in
		/// OnResume.
		/// </summary>
		private bool consentRequested;
		private bool adsInitialised;
		/// <summary>
		/// Set by fixOrientation so its orientation reset happens only once.
		/// </summary>
		protected bool orientationFixed;

		private const int ID_PLUS_ONE = 1001;

		/// <summary>
		/// Lock object for the check-and-set of consentRequested in gatherConsentAndLoadAd, so two
		/// overlapping calls cannot both start a consent flow.
		/// </summary>
		private object mutex = new object();

		public override void OnBackPressed()
		{
			// When NagManager allows one, an exit interstitial is shown before the normal back
			// handling closes the activity.
			if ( NagManager.Instance.showInterstitial( InterstitialMode.Exit ) )
			{
				this.displayInterstitial( InterstitialMode.Exit );
			}

			base.OnBackPressed();
		}

		protected override void OnCreate( Bundle bundle )
		{
			// Window features have to be requested before any content view is set, so this comes
			// before base.OnCreate and SetContentView.
			this.Window.RequestFeature( WindowFeatures.ContentTransitions );
			base.OnCreate( bundle );
			Utils.logDebug( "Create TabActivity" );

			// Handlers are registered before the layout is built; the same four are unregistered
			// in OnDestroy so the messenger stops calling into a destroyed activity.
			Messenger.Default.Register<IAPMessage>( this, this.handleIAP );
			Messenger.Default.Register<AdMessage>( this, this.handleAd );
			Messenger.Default.Register<ConsentMessage>( this, this.handleConsent );
			Messenger.Default.Register<AppInitialised>( this, (action) => this.appInitialised() );

			// Initialises the MAUI platform helpers with this activity and the saved bundle before
			// any fragment or view work.
			Microsoft.Maui.ApplicationModel.Platform.Init( this, bundle );
			// After a recreation the FragmentManager has already restored the previous fragments;
			// picking them up here lets the layout code reuse them rather than add new copies
			// alongside.
			this.retrieveFragments();
			// At most one interstitial is preloaded here, and startup takes precedence over exit
			// when both options are on.
			if ( NagManager.Instance.InterstitialOnStartup )
			{
				this.loadInterstitial( InterstitialMode.Startup );
			}
			else if ( NagManager.Instance.InterstitialOnExit )
			{
				this.loadInterstitial( InterstitialMode.Exit );
			}

			// Three layouts: landscape phone, tablet in any orientation, and portrait phone. The
			// landscape phone path below never arranges tabs and only hosts the reports charts.
			if ( Utils.isLandscape() && !Utils.isTablet() )
			{
				this.SetContentView( Resource.Layout.tab_layout_landscape );
			}
			else if ( Utils.isTablet() )
			{
				this.SetContentView( Resource.Layout.tab_layout_tablet );
			}
			else
			{
				this.SetContentView( Resource.Layout.tab_layout );
			}

			var toolbar = this.FindViewById<AndroidX.AppCompat.Widget.Toolbar>( Resource.Id.toolbar );
			this.SetSupportActionBar( toolbar );

			// Portrait phones and tablets get navigation. A pending tab-position change removes
			// every fragment before rearranging; otherwise the saved arrangement is applied
			// directly.
			if ( Utils.isPortrait()
				|| Utils.isTablet() )
			{
				if ( Utils.optionEnabled( "tab_position_changed" ) )
				{
					this.handleTabPositionChange();
				}
				else
				{
					this.arrangeLayoutForTabs();
				}
				var actionbar = this.SupportActionBar;
				if ( actionbar != null )
				{
					actionbar.SetDisplayShowTitleEnabled( false );
					if ( !Utils.isTablet() )
					{
						actionbar.SetDisplayShowCustomEnabled( true );
					}
					// The date-range picker replaces the title as a custom view; removing the
					// click handler before adding it guarantees dateRange_Click is attached once.
					var lpview = new AndroidX.AppCompat.App.ActionBar.LayoutParams( ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent, GravityFlags.Left );
					var navHeader = LayoutInflater.Inflate( Resource.Layout.view_date_edit_text, null );
					actionbar.SetCustomView( navHeader, lpview );
					var layout = navHeader.FindViewById( Resource.Id.dateTimePeriodLayout );
					layout.Click -= this.dateRange_Click;
					layout.Click += this.dateRange_Click;
				}
			}
			else
			{
				// Landscape phone: only the reports charts are shown, with the balance animation
				// option turned off.
				Utils.setOptionValueForKey( "animateBalance", false );
				if ( this.reportsFragment == null )
				{
					Utils.logDebug( "Create new reportsFragment for charts, bundle is " + ( bundle != null ? "not null" : "null" ) );
					// The "ad_loaded" flag written by OnSaveInstanceState tells the new reports
					// fragment whether a banner had already loaded; a fresh start has no bundle
					// and passes false.
					var adLoaded = bundle != null ? bundle.GetBoolean( "ad_loaded" ) : false;
					Utils.logDebug( "Ad previously loaded: " + ( adLoaded ? "True" : "False" ) );
					this.reportsFragment = new ReportsFragment( false, adLoaded, false );
					this.SupportFragmentManager.BeginTransaction().Add( Resource.Id.content, this.reportsFragment ).Commit();
				}
				else
				{
					Utils.logDebug( "Use existing reportsFragment for charts" );
					this.SupportFragmentManager.BeginTransaction().Replace( Resource.Id.content, this.reportsFragment ).Commit();
				}
			}

			// Pre-increment means the 10th, 20th, 30th creation and so on request a collection,
			// run on a background task.
			if ( ( ++activityCreations % 10 ) == 0 )
			{
				Task.Run( () =>
				{
					GC.Collect();
				} );
			}

			// A launch from a widget carries its id, with 0 passed when it is absent; the extra is
			// then removed so later reads of this intent do not repeat the check.
			Widget.Widget.checkForWidgetAccountChange( this.Intent.GetIntExtra( "appWidgetId", 0 ) );

			this.Intent.RemoveExtra( "appWidgetId" );
			Utils.logDebug( "Created TabActivity" );
		}

		protected override void OnDestroy()
		{
			Messenger.Default.Unregister<IAPMessage>( this );
			Messenger.Default.Unregister<AdMessage>( this );
			Messenger.Default.Unregister<ConsentMessage>( this );
			Messenger.Default.Unregister<AppInitialised>( this );

			// The banner is detached from its parent before Destroy; exceptions while destroying
			// are only logged so teardown continues.
			if ( this.bannerAd != null )
			{
				if ( this.bannerAd.Parent != null )
				{
					( (ViewGroup)this.bannerAd.Parent ).RemoveView( this.bannerAd );
				}

                try
                {
					this.bannerAd.Destroy();
					this.bannerAd = null;
                }
				catch ( Exception e )
				{
					Utils.logDebug( e.Message );
				}
			}
			// For the interstitial only the reference is dropped.
			if ( this.interstitialAd != null )
			{
                try
                {
					this.interstitialAd = null;
                }
				catch ( Exception e )
				{
					Utils.logDebug( e.Message );
				}
			}
			// Disconnect failures are swallowed so base.OnDestroy still runs.
			try
			{
				ManagerFactory.IAPManager.disconnect();
			}
			catch ( Exception )
			{
			}
			base.OnDestroy();
		}

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnStop()
        {
            base.OnStop();

			// Cancels any queued or delayed banner load while the activity is hidden; OnResume
			// restarts it.
			if ( this.bannerAd != null )
			{
				( (BannerAdListener)this.bannerAd.AdListener ).stop();
			}
        }

		private void retrieveFragments()
		{
			// Matches each restored fragment by type into its field; with several of one type the
			// last one wins, and fields with no match keep their values.
			var fragments = this.SupportFragmentManager.Fragments;
			foreach ( var fragment in fragments )
			{
				if ( fragment is ReportsFragment )
				{
					this.reportsFragment = (ReportsFragment)fragment;
				}
				else if ( fragment is SummaryFragment )
				{
					this.summaryFragment = (SummaryFragment)fragment;
				}
				else if ( fragment is TransactionsFragment )
				{
					this.transactionsFragment = (TransactionsFragment)fragment;
				}
				else if ( fragment is CategoriesFragment )
				{
					this.categoriesFragment = (CategoriesFragment)fragment;
				}
				else if ( fragment is ProfilesFragment )
				{
					this.accountsFragment = (ProfilesFragment)fragment;
				}
			}
		}

		public void dateRange_Click( object sender, EventArgs e )
		{
			// TimePeriod holds the name of a DateUtils.Frequency value; Enum.Parse throws if it is
			// not one.
			var timeframe = SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().TimePeriod;

			var value = (DateUtils.Frequency)Enum.Parse( typeof( DateUtils.Frequency ), timeframe );

			// Dialog row to preselect: Daily 0, Weekly 1, Monthly 2, Yearly 3. Any other frequency
			// leaves Monthly checked.
			int selectedIndex = 2;
			switch ( value )
			{
			case DateUtils.Frequency.Daily:
				{
					selectedIndex = 0;
				}
				break;
			case DateUtils.Frequency.Weekly:
				{
					selectedIndex = 1;
				}
				break;
			case DateUtils.Frequency.Monthly:
				{
					selectedIndex = 2;
				}
				break;
			case DateUtils.Frequency.Yearly:
				{
					selectedIndex = 3;
				}
				break;
			default:
				break;
			}

			var items = Utils.toJavaStrings( new[] { "Daily", "Weekly", "Monthly", "Yearly" } );

			var dialog = new MaterialDialog( this, MaterialDialog.DEFAULT_BEHAVIOR )
				.Title( null, "Show Spending" )
				.NegativeButton( null, "Cancel" );
			// The picked row is passed to DateRangeCallback, which writes the matching name back
			// to the shared TimePeriodsViewModel.
			DialogSingleChoiceExtKt.ListItemsSingleChoice( dialog, null, items, new int[0], selectedIndex, false, new DateRangeCallback() );
			dialog.Show();
		}

		/// <summary>
		/// Kotlin three-argument callback invoked with the dialog, the picked index and its text;
		/// only the index is used.
		/// </summary>
		private class DateRangeCallback : Java.Lang.Object, Kotlin.Jvm.Functions.IFunction3
		{
			public Java.Lang.Object Invoke( Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text )
			{
				// The index arrives boxed as a Java Integer. Rows 0 to 3 map back to the frequency
				// names and any other value falls to Yearly, e.g. 1 sets "Weekly".
				var selected = (int)( ( index as Java.Lang.Integer ).IntValue() );
				string value;
				switch ( selected )
				{
				case 0:
					{
						value = "Daily";
					}
					break;
				case 1:
					{
						value = "Weekly";
					}
					break;
				case 2:
					{
						value = "Monthly";
					}
					break;
				case 3:
					{
						value = "Yearly";
					}
					break;
				default:
					value = "Yearly";
					break;
				}

				var viewModel = SimpleIoc.Default.GetInstance<TimePeriodsViewModel>();
				viewModel.TimePeriod = value;

				return null;
			}
		}

		protected virtual void fixOrientation( object sender, EventArgs e )
		{
			// One-shot: after the first call this handler leaves the requested orientation alone.
			if ( this.orientationFixed ) return;

			this.RequestedOrientation = ScreenOrientation.Unspecified;
			this.orientationFixed = true;
		}

        protected override void OnPause()
        {
			base.OnPause();


			// Pauses the banner while the activity is hidden; a failing Pause is logged and
			// ignored.
			if ( this.bannerAd != null )
			{
				try
				{
					this.bannerAd.Pause();
				}
				catch ( Exception e )
				{
					Utils.logDebug( e.Message );
				}
			}

			// Persists the visible tab as an index in the options store, where
			// arrangeLayoutForTabs reads it back. The bottom bar holds a menu id, so it is
			// converted first; a tab strip with no selection reports -1 and is skipped.
			if ( Utils.optionEnabled( "bottom_bar_pref" ) )
			{
				if ( this.bottomBar != null )
				{
					Utils.setOptionValueForKey( "current_tab", this.getBottomTabFromId( this.bottomBar.SelectedItemId ) );
				}
			}
			else
			{
				if ( ( this.tabLayout != null )
					&& ( this.tabLayout.SelectedTabPosition >= 0 ) )
				{
					Utils.setOptionValueForKey( "current_tab", this.tabLayout.SelectedTabPosition );
				}
			}
        }

		protected override void OnResume()
		{
			base.OnResume();

			// If ads are no longer allowed or banners are turned off, the banner is stopped,
			// removed from mainContent and destroyed; otherwise it resumes, with any exception
			// ignored.
			if ( this.bannerAd != null )
			{
				if ( !Utils.showAds() || !NagManager.Instance.IsBannerAdOn )
				{
					( (BannerAdListener)this.bannerAd.AdListener ).stop();
					if ( this.bannerAd.Parent != null )
					{
						// Remove the ad; there is nothing more that I can do if there was an error
						this.FindViewById<ViewGroup>( Resource.Id.mainContent ).RemoveView( this.bannerAd );
					}
					try
					{
						this.bannerAd.Destroy();
						this.bannerAd = null;
					}
					catch ( Exception e )
					{
						Utils.logDebug( e.Message );
					}
				}
				else
				{
					try
					{
						this.bannerAd.Resume();
					}
					catch { }
				}
			}

			// Loading restarts only if loadBannerAd has run; start itself does nothing once an ad
			// has loaded. The null check is repeated inside the task because the field may be
			// cleared before it runs.
			if ( this.bannerAd != null && adsInitialised )
			{
				Task.Run( () =>
				{
					if ( this.bannerAd != null )
					{
						( (BannerAdListener)this.bannerAd.AdListener ).start();
					}
				} );
			}

			// Applies any pending tab-position change, then records the current form so the next
			// arrangeLayoutForTabs can detect a switch between tablet and phone.
			this.handleTabPositionChange();
			Utils.setOptionValueForKey( "was_tablet", Utils.isTablet() );

			// At most one prompt per resume, tried off the UI thread in order: rating, then auto
			// backup, then reminder, each only if the previous one was not shown.
			Task.Run( () =>
			{
				var promptShown = NagManager.Instance.promptToRate();
				if ( !promptShown )
				{
					promptShown = NagManager.Instance.promptToAutoBackup();
				}
				if ( !promptShown )
				{
					promptShown = NagManager.Instance.promptToSetReminder();
				}
			} );
		}

		private bool isFirstTime()
		{
			// True while the "first_time" option holds a positive number; arrangeLayoutForTabs
			// then skips form-switch detection and opens on the first tab.
			var first = (long)Utils.getOptionValueForKey( "first_time", typeof( long ) );
			return first > 0;
		}

		protected override void OnActivityResult( int requestCode, Result resultCode, Intent data )
		{
			Utils.logDebug( "TabActivity - OnActivityResult requestCode: " + requestCode.ToString() + ", resultCode: " + resultCode.ToString() );
			// Request codes 1 to 4 are not passed to the base class or the purchase manager; every
			// other code goes to both, so purchase results reach IAPManager.
			if ( ( requestCode != 1 )
				&& ( requestCode != 2 )
				&& ( requestCode != 3 )
				&& ( requestCode != 4 )
			)
			{
				base.OnActivityResult( requestCode, resultCode, data );
				ManagerFactory.IAPManager.handleActivityResult( requestCode, resultCode, data );
			}
		}

		protected override void OnSaveInstanceState( Bundle outState )
		{
			base.OnSaveInstanceState( outState );

			// Mirrors OnPause's tab saving into the bundle.
			if ( Utils.optionEnabled( "bottom_bar_pref" ) )
			{
				if ( this.bottomBar != null )
				{
					outState.PutInt( "current_tab", this.getBottomTabFromId( this.bottomBar.SelectedItemId ) );
				}
			}
			else
			{
				if ( ( this.tabLayout != null )
					&& ( this.tabLayout.SelectedTabPosition >= 0 ) )
				{
					outState.PutInt( "current_tab", this.tabLayout.SelectedTabPosition );
				}
			}

			// Also records whether the banner already loaded, which OnCreate reads on the
			// landscape phone path.
			if ( ( this.bannerAd != null )
				&& ( this.bannerAd.AdListener != null ) )
			{
				outState.PutBoolean( "ad_loaded", ( (BannerAdListener)this.bannerAd.AdListener ).firstAdLoaded );
			}
		}

		public void OnTabReselected( TabLayout.Tab tab )
		{
			// Reselecting re-applies the selected icon.
			this.OnTabSelected( tab );
		}

		public void OnTabSelected( TabLayout.Tab tab )
		{
			// Tabs have no custom view until setupTabIcons assigns one, so selection events before
			// that are ignored.
			if ( tab.CustomView == null ) 
			{
				return;
			}

			var view = (TextView)tab.CustomView;
			Drawable image = null;
			// Positions differ by form: on a tablet 2 is Reports, 3 Categories and 4 Accounts; on
			// a phone 2 is Categories and 3 Accounts. Selected tabs get the filled icon variants.
			if ( Utils.isTablet() )
			{ 
				switch ( tab.Position )
				{
				case 0:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.summary );
					break;
				case 1:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.transactions );
					break;
				case 2:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.point_graph );
					break;
				case 3:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.category );
					break;
				case 4:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.multiple_users );
					break;
				default:
					break;
				}
			}
			else
			{
				switch ( tab.Position )
				{
				case 0:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.summary );
					break;
				case 1:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.transactions );
					break;
				case 2:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.category );
					break;
				case 3:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.multiple_users );
					break;
				}
			}

			// The icon is wrapped so DrawableCompat can tint it dark blue before it is set as the
			// label's top drawable.
			image = DrawableCompat.Wrap( image );
			DrawableCompat.SetTint( image, Utils.getColour( Resource.Color.dark_blue ) );

			view.SetCompoundDrawablesWithIntrinsicBounds( null, image, null, null );
		}

		public void OnTabUnselected( TabLayout.Tab tab )
		{
			var view = (TextView)tab.CustomView;
			Drawable image = null;
			// Same position mapping as OnTabSelected but with the outline or grey icon variants,
			// still tinted dark blue.
			if ( Utils.isTablet() )
			{
				switch ( tab.Position )
				{
				case 0:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.summary_filled_out );
					break;
				case 1:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.transactions_gray );
					break;
				case 2:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.point_graph_grey );
					break;
				case 3:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.categories_grey );
					break;
				case 4:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.multiple_users_gray );
					break;
				default:
					break;
				}
			}
			else
			{
				switch ( tab.Position )
				{
				case 0:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.summary_filled_out );
					break;
				case 1:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.transactions_gray );
					break;
				case 2:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.categories_grey );
					break;
				case 3:
					image = ContextCompat.GetDrawable( this, Resource.Drawable.multiple_users_gray );
					break;
				}
			}
			image = DrawableCompat.Wrap( image );
			DrawableCompat.SetTint( image, Utils.getColour( Resource.Color.dark_blue ) );

			view.SetCompoundDrawablesWithIntrinsicBounds( null, image, null, null );
		}

		public override bool OnCreateOptionsMenu( IMenu menu )
		{
			base.OnCreateOptionsMenu( menu );

			// Inflate the menu; this adds items to the action bar if it is present.
			this.MenuInflater.Inflate( Resource.Menu.main, menu );

			if ( Utils.allowFeedback() )
			{
				// Order values 997 and 990 position the Feedback and Remove Ads items relative to
				// the inflated menu, Remove Ads ahead of Feedback.
				var item = menu.Add( 0, Resource.Id.menu_send_feedback, 997, "Feedback" );
				item.SetShowAsAction( ShowAsAction.Never );
			}

			// Remove Ads only appears while the pro upgrade option is off; handleIAP invalidates
			// the menu when purchase state changes.
			if ( !Utils.optionEnabled( "com.telririx.spendingtracker.pro_upgrade" ) )
			{
				var removeAdsOption = menu.Add( 0, Resource.Id.remove_ads, 990, "Remove Ads" );
				removeAdsOption.SetShowAsAction( ShowAsAction.Never );
			}

			return true;
		}

		public override bool OnOptionsItemSelected( IMenuItem item )
		{
			switch ( item.ItemId )
			{
			case Resource.Id.backups:
				{
					// Without connectivity an error alert is shown and the item is still reported
					// as handled.
					if ( !Utils.hasInternet() )
					{
						ViewModelLocator.AlertService.showAsync( "Please check your internet connection. If that seems ok, then please try again a bit later.", AlertType.Error );
						return true;
					}

					Intent backupIntent = new Intent( this, typeof( BackupsActivity ) );
					this.StartActivity( backupIntent );
					return true;
				}
			case Resource.Id.remove_ads:
				{
					if ( !Utils.hasInternet() )
					{
						ViewModelLocator.AlertService.showAsync( "Please check your internet connection. If that seems ok, then please try again a bit later.", AlertType.Error );
						return true;
					}

					// A purchase is only started when the purchase manager reports a live
					// connection; otherwise the user is told to sign in to the store first.
					if ( !ManagerFactory.IAPManager.isConnected() )
					{
						ViewModelLocator.AlertService.showAsync( "Please make sure you are logged into the Google Play Store, then try again.", AlertType.Error );
						return true;
					}

					ManagerFactory.IAPManager.initiatePurchase();
					return true;
				}
			case Resource.Id.menu_like_facebook:
				{
					if ( !Utils.hasInternet() )
					{
						ViewModelLocator.AlertService.showAsync( "Please check your internet connection. If that seems ok, then please try again a bit later.", AlertType.Error );
						return true;
					}

					// Undecorated dialog with a transparent background hosting the like view,
					// which receives the dialog; back and outside taps cannot dismiss it.
					Dialog builder = new Dialog( this );
					builder.RequestWindowFeature( 1 );
					builder.Window.SetBackgroundDrawable( new ColorDrawable( Color.Transparent ) );
					FacebookLike fbLike = new FacebookLike( this, builder );
					Animation animation1 = AnimationUtils.LoadAnimation( SpendingTrackerApp.Instance.CurrentActivity, Resource.Animation.slide_out_bottom );
					fbLike.StartAnimation( animation1 );
					FrameLayout.LayoutParams params1 = null;
					// Size is getDP(320) less getDP(20) wide and getDP(390) less getDP(20) high,
					// centred, with no top margin.
					params1 = new FrameLayout.LayoutParams( Utils.getDP( 320 ) - Utils.getDP( 20 ), Utils.getDP( 390 ) - Utils.getDP( 20 ), GravityFlags.Center );
					params1.SetMargins( 0, Utils.getDP( 0 ), 0, 0 );
					builder.SetContentView( fbLike, params1 );
					builder.SetCancelable( false );
					builder.Show();

					return true;
				}
			case Resource.Id.menu_settings:
				{
					Intent settingsIntent = new Intent( this, typeof( SettingsActivity ) );
					this.StartActivity( settingsIntent );
					return true;
				}
			case Resource.Id.menu_help:
				{
					Intent helpIntent = new Intent( this, typeof( HelpActivity ) );
					this.StartActivity( helpIntent );
					return true;
				}
			case Resource.Id.menu_send_feedback:
				{
					// Feedback mail with a fixed subject; the body lists manufacturer, model, app
					// version name, Android release and the default locale's country so reports
					// identify the device.
					var intent = new Intent( Intent.ActionSend );
					intent.SetType( "message/rfc822" );
					intent.PutExtra( Intent.ExtraEmail, new string[] { "support@telririx.example" } );
					string subject = "Spending Tracker Android Feedback";
					subject += " - Priority";
					intent.PutExtra( Intent.ExtraSubject, subject );
					string ls_os_version = Android.OS.Build.Manufacturer;
					string ls_model = Android.OS.Build.Model;
					PackageInfo packageinfo;
					// From API 33 the PackageInfoFlags overload is used; older releases take the
					// int-flags overload.
					if ( OperatingSystem.IsAndroidVersionAtLeast( 33 ) )
					{
						packageinfo = Android.App.Application.Context.PackageManager.GetPackageInfo( this.PackageName, PackageManager.PackageInfoFlags.Of( 0 ) );
					}
					else
					{
						packageinfo = Android.App.Application.Context.PackageManager.GetPackageInfo( this.PackageName, 0 );
					}
					string ls_app_version = packageinfo.VersionName;
					string ls_os_version_no = Android.OS.Build.VERSION.Release;
					string region = Java.Util.Locale.Default.DisplayCountry;

					string message = "\n\nMake: {0}, \nModel: {1}, \nVersion: {2}, \nOS: {3}, \nRegion: {4}";

					message = string.Format(
						message,
						ls_os_version,
						ls_model,
						ls_app_version,
						ls_os_version_no,
						region
					);

					intent.PutExtra( Intent.ExtraText, message.ToString() );

					// The chooser lets the user pick a mail app; with none installed a toast is
					// shown.
					try
					{
						this.StartActivity( Intent.CreateChooser( intent, "Send mail..." ) );

					}
					catch ( ActivityNotFoundException )
					{
						Toast.MakeText( this, "There are no email clients installed.", ToastLength.Short ).Show();
					}
					return true;
				}
			// ID_PLUS_ONE and every unhandled id go to the base implementation.
			case ID_PLUS_ONE:
			default:
				return base.OnOptionsItemSelected( item );
			}
		}

		private void handleTabPositionChange()
		{
			// Runs only while "tab_position_changed" is set; the flag is cleared first, then every
			// fragment is removed in one transaction and the references nulled so
			// arrangeLayoutForTabs builds new ones.
			if ( Utils.optionEnabled( "tab_position_changed" ) )
			{
				Utils.setOptionValueForKey( "tab_position_changed", false );
				var transaction = this.SupportFragmentManager.BeginTransaction();
				foreach ( var frag in this.SupportFragmentManager.Fragments )
				{
					transaction.Remove( frag );
				}
				transaction.Commit();
				this.summaryFragment = null;
				this.transactionsFragment = null;
				this.categoriesFragment = null;
				this.accountsFragment = null;
				this.reportsFragment = null;

				this.arrangeLayoutForTabs();
			}
		}

		private void arrangeLayoutForTabs()
		{
			// Index saved by OnPause, in the numbering of the form the device had at that time.
			var currentTab = (int)Utils.getOptionValueForKey( "current_tab", typeof( int ) );
			var wasTablet = Utils.optionEnabled( "was_tablet" );
			// A form switch means the tablet/phone form differs from the one OnResume last
			// recorded. Example: saved on a tablet, so was_tablet is true, and now running as a
			// phone gives true; while isFirstTime is true it is false.
			var deviceFolded = !this.isFirstTime()
				&& (
					( wasTablet && !Utils.isTablet() )
					|| ( !wasTablet && Utils.isTablet() )
				);

			if ( deviceFolded )
			{
				// Fragments built for the other form are all removed and their references cleared,
				// so the adapter or bottom bar creates fresh ones for this form.
				var transaction = this.SupportFragmentManager.BeginTransaction();
				foreach ( var frag in this.SupportFragmentManager.Fragments )
				{
					transaction.Remove( frag );
				}
				transaction.Commit();
				this.summaryFragment = null;
				this.transactionsFragment = null;
				this.categoriesFragment = null;
				this.accountsFragment = null;
				this.reportsFragment = null;
				// Leaving tablet form after the date hint was seen but before the rotate hint
				// turns the "hint_rotate" option on.
				if ( wasTablet
					&& HintHandler.Instance.hintShown( "hint_date" ) 
					&& !HintHandler.Instance.hintShown( "hint_rotate" ) )
				{
					Utils.setOptionValueForKey( "hint_rotate", true );
				}
			}

			// All four containers must exist in the inflated layout. If any is missing, a tracked
			// error with layout details is sent when crash reporting is on, and the method returns
			// without setting ad constraints.
			if ( this.FindViewById( Resource.Id.bottomBar ) == null 
				|| this.FindViewById( Resource.Id.content ) == null
				|| this.FindViewById( Resource.Id.tabs ) == null
				|| this.FindViewById( Resource.Id.viewpager ) == null )
			{
				if ( Utils.crashReportingEnabled() )
				{					
					Exception e = new Exception();
					var dict = new Dictionary<string, string>();
					dict.Add( "bottomBar", this.FindViewById( Resource.Id.bottomBar ) == null ? "null" : "not null" );
					dict.Add( "isTablet", Utils.isTablet() ? "true" : "false" );
					dict.Add( "isLandscape", Utils.isLandscape() ? "true" : "false" );
					dict.Add( "isLandscapeValue", Utils.isLandscapeValue() ? "true" : "false" );
					dict.Add( "isLandscapeLayout", this.FindViewById<ViewGroup>( Resource.Id.mainContent ) is LinearLayout ? "true" : "false" );
					Crashes.TrackError( e, dict );
				}
				return;
			}

			if ( Utils.optionEnabled( "bottom_bar_pref" ) )
			{
				this.bottomBar = this.FindViewById<BottomNavigationView>( Resource.Id.bottomBar );
				this.bottomBar.SetOnItemSelectedListener( this );
				// A first launch opens on Summary. After a form switch the saved index is
				// translated by getBottomIdFromTab and the selection is queued onto the UI thread
				// from a background task, so it runs after the current setup returns.
				if ( !this.isFirstTime() )
				{
					if ( deviceFolded )
					{					
						Task.Run( () =>
						{
							this.RunOnUiThread( () =>
							{
								if ( this.bottomBar != null )
								{
									this.bottomBar.SelectedItemId = this.getBottomIdFromTab( currentTab, deviceFolded, wasTablet );
								}
							} );
						} );
					}
					else
					{
						this.bottomBar.SelectedItemId = this.getBottomIdFromTab( currentTab );	
					}
				}
				else
				{
					this.bottomBar.SelectedItemId = Resource.Id.summaryTab;
				}
				// Only one navigation style is visible: the tab strip and pager are hidden, the
				// bottom bar and content container shown.
				this.FindViewById( Resource.Id.tabs ).Visibility = ViewStates.Gone;
				this.FindViewById( Resource.Id.viewpager ).Visibility = ViewStates.Gone;
				this.bottomBar.Visibility = ViewStates.Visible;
				this.FindViewById( Resource.Id.content ).Visibility = ViewStates.Visible;

				// Until the app is initialised only Summary is usable; items 1 to 3, plus 4 on a
				// tablet, are disabled and appInitialised re-enables them.
				if ( !SpendingTrackerApp.Instance.Initialised )
				{
					this.bottomBar.Menu.GetItem( 1 ).SetEnabled( false );
					this.bottomBar.Menu.GetItem( 2 ).SetEnabled( false );
					this.bottomBar.Menu.GetItem( 3 ).SetEnabled( false );
					if ( Utils.isTablet() )
					{
						this.bottomBar.Menu.GetItem( 4 ).SetEnabled( false );
					}
				}
			}
			else
			{
				// Tab-strip mode; the saved index is translated to this form's numbering by
				// getTabIndexFromSavedIndex.
				var selectedTab = this.getTabIndexFromSavedIndex( currentTab, deviceFolded, wasTablet );
				this.tabLayout = this.FindViewById<TabLayout>( Resource.Id.tabs );
				this.viewPager = this.FindViewById<TabViewPager>( Resource.Id.viewpager );
				// Removing before adding keeps a single listener registration when this method
				// runs again on the same views.
				this.viewPager.RemoveOnPageChangeListener( this );
				this.viewPager.AddOnPageChangeListener( this );
				// Pages are added in tab order, with Reports only on a tablet, matching the *_TAB
				// fields; existing fragments are reused, missing ones created and stored.
				var adapter = new ViewPagerAdapter( this.SupportFragmentManager );
				adapter.addFragment( this.summaryFragment ?? ( this.summaryFragment = new SummaryFragment() ), "Spending" );
				adapter.addFragment( this.transactionsFragment ?? ( this.transactionsFragment = new TransactionsFragment() ), "Transactions" );
				if ( Utils.isTablet() )
				{
					adapter.addFragment( this.reportsFragment ?? ( this.reportsFragment = new ReportsFragment( false ) ), "Reports" );
				}
				adapter.addFragment( this.categoriesFragment ?? ( this.categoriesFragment = new CategoriesFragment() ), "Categories" );
				adapter.addFragment( this.accountsFragment ?? ( this.accountsFragment = new ProfilesFragment() ), "Accounts" );
				this.viewPager.Adapter = adapter;
				// SetupWithViewPager creates the tabs from the adapter, so icons can only be set
				// afterwards; a first launch highlights tab 0.
				this.tabLayout.SetupWithViewPager( this.viewPager );
				this.tabLayout.RemoveOnTabSelectedListener( this );
				this.tabLayout.AddOnTabSelectedListener( this );
				this.setupTabIcons( isFirstTime() ? 0 : selectedTab );
				if ( !this.isFirstTime() )
				{
					// After a form switch the selection is queued onto the UI thread; otherwise a
					// saved tab above 0 is selected directly. A missing tab at that index is
					// reported when crash reporting is on.
					if ( deviceFolded )
					{
						Task.Run( () =>
						{
							this.RunOnUiThread( () =>
							{
								if ( this.tabLayout.SelectedTabPosition != selectedTab )
								{
									var tab = this.tabLayout.GetTabAt( selectedTab );
									if ( tab != null )
									{
										tab.Select();
									}
									else if ( Utils.crashReportingEnabled() )
									{					
										Exception e = new Exception();
										var dict = new Dictionary<string, string>();
										dict.Add( "method", "arrangeLayoutForTabs" );
										dict.Add( "bottomBarFlag", "false" );
										dict.Add( "tab", currentTab.ToString() );
										Crashes.TrackError( e, dict );
									}
								}
							} );
						} );
					}
					else if ( selectedTab > 0
						&& this.tabLayout.SelectedTabPosition != selectedTab )
					{
						var tab = this.tabLayout.GetTabAt( selectedTab );
						if ( tab != null )
						{
							tab.Select();
						}
						else if ( Utils.crashReportingEnabled() )
						{					
							Exception e = new Exception();
							var dict = new Dictionary<string, string>();
							dict.Add( "method", "arrangeLayoutForTabs" );
							dict.Add( "bottomBarFlag", "false" );
							dict.Add( "tab", currentTab.ToString() );
							Crashes.TrackError( e, dict );
						}
					}
				}
				// The opposite of the bottom-bar path: bar and content container hidden, tab strip
				// and pager shown.
				this.FindViewById( Resource.Id.bottomBar ).Visibility = ViewStates.Gone;
				this.FindViewById( Resource.Id.content ).Visibility = ViewStates.Gone;
				this.tabLayout.Visibility = ViewStates.Visible;
				this.viewPager.Visibility = ViewStates.Visible;

				// Before initialisation swiping is disabled and tabs 1 to 3, plus 4 on a tablet,
				// cannot be tapped; appInitialised undoes this.
				if ( !SpendingTrackerApp.Instance.Initialised )
				{
					this.viewPager.PagingEnabled = false;
					this.tabLayout.GetTabAt( 1 ).View.Enabled = false;
					this.tabLayout.GetTabAt( 2 ).View.Enabled = false;
					this.tabLayout.GetTabAt( 3 ).View.Enabled = false;
					if ( Utils.isTablet() )
					{
						this.tabLayout.GetTabAt( 4 ).View.Enabled = false;
					}
				}
			}

			// Runs for both navigation styles once the layout is in place.
			this.setAdConstraints();
		}

		private void appInitialised()
		{
			// Paging is re-enabled before the UI-thread hop. The rest needs a navigation widget,
			// so nothing more happens if neither was set up.
			if ( this.viewPager != null )
			{
				this.viewPager.PagingEnabled = true;
			}

			if ( this.bottomBar == null && this.tabLayout == null )
			{
				return;
			}

			this.RunOnUiThread( () =>
			{
				// Bottom-bar mode only needs its disabled items turned back on.
				if ( Utils.optionEnabled( "bottom_bar_pref" ) )
				{
					this.bottomBar.Menu.GetItem( 1 ).SetEnabled( true );
					this.bottomBar.Menu.GetItem( 2 ).SetEnabled( true );
					this.bottomBar.Menu.GetItem( 3 ).SetEnabled( true );
					if ( Utils.isTablet() )
					{
						this.bottomBar.Menu.GetItem( 4 ).SetEnabled( true );
					}
					return;
				}
				else
				{
					// Tab-strip mode: tabs are made tappable again, and the icons and labels that
					// setupTabIcons drew in the startup colour are recoloured dark blue. Drawable
					// index 1 is the top icon. On a phone the label recolouring covers tabs 1, 2
					// and 3; on a tablet tabs 1 to 4.
					this.tabLayout.GetTabAt( 1 ).View.Enabled = true;
					this.tabLayout.GetTabAt( 2 ).View.Enabled = true;
					this.tabLayout.GetTabAt( 3 ).View.Enabled = true;
					if ( Utils.isTablet() )
					{
						this.tabLayout.GetTabAt( 4 ).View.Enabled = true;
					}

					( (TextView)this.tabLayout.GetTabAt( 1 ).CustomView ).GetCompoundDrawables()[1]
						.SetColorFilter( BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat( Utils.getColour( Resource.Color.dark_blue ), BlendModeCompat.SrcAtop ) );
					( (TextView)this.tabLayout.GetTabAt( 2 ).CustomView ).GetCompoundDrawables()[1]
						.SetColorFilter( BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat( Utils.getColour( Resource.Color.dark_blue ), BlendModeCompat.SrcAtop ) );
					( (TextView)this.tabLayout.GetTabAt( 3 ).CustomView ).GetCompoundDrawables()[1]
						.SetColorFilter( BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat( Utils.getColour( Resource.Color.dark_blue ), BlendModeCompat.SrcAtop ) );
					if ( Utils.isTablet() )
					{
						( (TextView)this.tabLayout.GetTabAt( 4 ).CustomView ).GetCompoundDrawables()[1]
							.SetColorFilter( BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat( Utils.getColour( Resource.Color.dark_blue ), BlendModeCompat.SrcAtop ) );
					}
					( (TextView)this.tabLayout.GetTabAt( 1 ).CustomView ).SetTextColor( Utils.getColour( Resource.Color.dark_blue ) );
					if ( Utils.isTablet() )
					{
						( (TextView)this.tabLayout.GetTabAt( 2 ).CustomView ).SetTextColor( Utils.getColour( Resource.Color.dark_blue ) );
					}
					( (TextView)this.tabLayout.GetTabAt( this.CATEGORIES_TAB ).CustomView ).SetTextColor( Utils.getColour( Resource.Color.dark_blue ) );
					( (TextView)this.tabLayout.GetTabAt( this.ACCOUNTS_TAB ).CustomView ).SetTextColor( Utils.getColour( Resource.Color.dark_blue ) );
				}
			} );
		}

		private void setAdConstraints()
		{
			// Only portrait phones and tablets use the RelativeLayout these rules apply to;
			// landscape phones are left untouched.
			if ( Utils.isPortrait() 
				|| Utils.isTablet() )
			{
				if ( this.bannerAd != null )
				{
					var bannerAdLP = (RelativeLayout.LayoutParams)this.bannerAd.LayoutParameters;
					if ( Utils.optionEnabled( "bottom_bar_pref" ) )
					{
						// RemoveRule exists from API 17; on older versions a rule is cleared by
						// setting its anchor to 0.
						if ( (int)Build.VERSION.SdkInt >= 17 )
						{
							bannerAdLP.RemoveRule( LayoutRules.AlignParentBottom );
						}
						else
						{
							bannerAdLP.AddRule( LayoutRules.AlignParentBottom, 0 );
						}
					}
					else
					{
						// In tab-strip mode the banner sits at the top on a tablet and at the
						// bottom on a phone.
						bannerAdLP.AddRule( Utils.isTablet() ? LayoutRules.AlignParentTop : LayoutRules.AlignParentBottom );
					}

					var parent = this.FindViewById<RelativeLayout>( Resource.Id.mainContent );

					// Once the banner is in the layout, the fragment container is placed below it
					// on a tablet or above it on a phone, after clearing the old rule of that
					// kind.
					if ( parent.FindViewById( Resource.Id.bannerAd ) != null )
					{
						var fragmentContainerLP = (RelativeLayout.LayoutParams)this.FindViewById<CoordinatorLayout>( Resource.Id.snackbarContainer ).LayoutParameters;

						var layoutRule = Utils.isTablet() ? LayoutRules.Below : LayoutRules.Above;
						if ( (int)Build.VERSION.SdkInt >= 17 )
						{
							fragmentContainerLP.RemoveRule( layoutRule );
						}
						else
						{
							fragmentContainerLP.AddRule( layoutRule, 0 );
						}

						fragmentContainerLP.AddRule( layoutRule, Resource.Id.bannerAd );

						// The banner's own Above rule is cleared. With a bottom bar, a phone
						// stacks the banner above the bar, while a tablet keeps the container
						// above the bar.
						if ( (int)Build.VERSION.SdkInt >= 17 )
						{
							bannerAdLP.RemoveRule( LayoutRules.Above );
						}
						else
						{
							bannerAdLP.AddRule( LayoutRules.Above, 0 );
						}

						if ( this.bottomBar != null )
						{
							if ( Utils.isTablet() )
							{
								fragmentContainerLP.AddRule( LayoutRules.Above, Resource.Id.bottomBar );
							}
							else
							{
								bannerAdLP.AddRule( LayoutRules.Above, Resource.Id.bottomBar );
							}
						}
					}
				}
				else
				{
					// No banner: the container loses its rule relative to the banner and, in
					// bottom-bar mode, sits above the bar.
					var fragmentContainerLP = (RelativeLayout.LayoutParams)this.FindViewById<CoordinatorLayout>( Resource.Id.snackbarContainer ).LayoutParameters;

					var layoutRule = Utils.isTablet() ? LayoutRules.Below : LayoutRules.Above;
					if ( (int)Build.VERSION.SdkInt >= 17 )
					{
						fragmentContainerLP.RemoveRule( layoutRule );
					}
					else
					{
						fragmentContainerLP.AddRule( layoutRule, 0 );
					}

					if ( Utils.optionEnabled( "bottom_bar_pref" ) )
					{
						fragmentContainerLP.AddRule( LayoutRules.Above, Resource.Id.bottomBar );
					}
				}
			}
		}

		private void setupTabIcons( int currentTab )
		{
			// Each tab gets an inflated TextView with a top icon, filled for currentTab and grey
			// otherwise. Before initialisation every tab but Spending uses the startup_tab colour,
			// which appInitialised later overwrites. Example on a phone with currentTab 2:
			// Categories gets the filled icon, the others grey.
			var summaryButton = (TextView)LayoutInflater.From( this ).Inflate( Resource.Layout.view_tab_item, null );
			summaryButton.Text = "Spending";
			var summaryImage = ContextCompat.GetDrawable( this, currentTab == 0 ? Resource.Drawable.summary : Resource.Drawable.summary_filled_out );
			summaryImage = DrawableCompat.Wrap( summaryImage );
			DrawableCompat.SetTint( summaryImage, Utils.getColour( Resource.Color.dark_blue ) );
			summaryButton.SetCompoundDrawablesWithIntrinsicBounds( null, summaryImage, null, null );
			summaryButton.CompoundDrawablePadding = Utils.dpToPx( 2 );
			this.tabLayout.GetTabAt( 0 ).SetCustomView( summaryButton );

			var transactionsButton = (TextView)LayoutInflater.From( this ).Inflate( Resource.Layout.view_tab_item, null );
			transactionsButton.Text = "Transactions";
			var transactionsImage = ContextCompat.GetDrawable( this, currentTab == 1 ? Resource.Drawable.transactions : Resource.Drawable.transactions_gray );
			transactionsImage = DrawableCompat.Wrap( transactionsImage );
			DrawableCompat.SetTint( transactionsImage, Utils.getColour( SpendingTrackerApp.Instance.Initialised ? Resource.Color.dark_blue : Resource.Color.startup_tab ) );
			transactionsButton.SetCompoundDrawablesWithIntrinsicBounds( null, transactionsImage, null, null );
			transactionsButton.CompoundDrawablePadding = Utils.dpToPx( 2 );
			if ( !SpendingTrackerApp.Instance.Initialised )
			{
				transactionsButton.SetTextColor( Utils.getColour( Resource.Color.startup_tab ) );
			}
			this.tabLayout.GetTabAt( 1 ).SetCustomView( transactionsButton );

			// The Reports tab exists only on a tablet, at REPORTS_TAB 2.
			if ( Utils.isTablet() )
			{
				var chartButton = (TextView)LayoutInflater.From( this ).Inflate( Resource.Layout.view_tab_item, null );
				chartButton.Text = "Reports";
				var chartImage = ContextCompat.GetDrawable( this, currentTab == this.REPORTS_TAB ? Resource.Drawable.point_graph : Resource.Drawable.point_graph_grey );
				chartImage = DrawableCompat.Wrap( chartImage );
				DrawableCompat.SetTint( chartImage, Utils.getColour( SpendingTrackerApp.Instance.Initialised ? Resource.Color.dark_blue : Resource.Color.startup_tab ) );
				chartButton.SetCompoundDrawablesWithIntrinsicBounds( null, chartImage, null, null );
				chartButton.CompoundDrawablePadding = Utils.dpToPx( 2 );
				if ( !SpendingTrackerApp.Instance.Initialised )
				{
					chartButton.SetTextColor( Utils.getColour( Resource.Color.startup_tab ) );
				}
				this.tabLayout.GetTabAt( this.REPORTS_TAB ).SetCustomView( chartButton );
			}

			var categoriesButton = (TextView)LayoutInflater.From( this ).Inflate( Resource.Layout.view_tab_item, null );
			categoriesButton.Text = "Categories";
			var categoriesImage = ContextCompat.GetDrawable( this, currentTab == CATEGORIES_TAB ? Resource.Drawable.category : Resource.Drawable.categories_grey );
			categoriesImage = DrawableCompat.Wrap( categoriesImage );
			DrawableCompat.SetTint( categoriesImage, Utils.getColour( SpendingTrackerApp.Instance.Initialised ? Resource.Color.dark_blue : Resource.Color.startup_tab ) );
			categoriesButton.SetCompoundDrawablesWithIntrinsicBounds( null, categoriesImage, null, null );
			categoriesButton.CompoundDrawablePadding = Utils.dpToPx( 2 );
			if ( !SpendingTrackerApp.Instance.Initialised )
			{
				categoriesButton.SetTextColor( Utils.getColour( Resource.Color.startup_tab ) );
			}
			this.tabLayout.GetTabAt( this.CATEGORIES_TAB ).SetCustomView( categoriesButton );

			var accountsButton = (TextView)LayoutInflater.From( this ).Inflate( Resource.Layout.view_tab_item, null );
			accountsButton.Text = "Accounts";
			var accountsImage = ContextCompat.GetDrawable( this, currentTab == ACCOUNTS_TAB ? Resource.Drawable.multiple_users : Resource.Drawable.multiple_users_gray );
			accountsImage = DrawableCompat.Wrap( accountsImage );
			DrawableCompat.SetTint( accountsImage, Utils.getColour( SpendingTrackerApp.Instance.Initialised ? Resource.Color.dark_blue : Resource.Color.startup_tab ) );
			accountsButton.SetCompoundDrawablesWithIntrinsicBounds( null, accountsImage, null, null );
			accountsButton.CompoundDrawablePadding = Utils.dpToPx( 2 );
			if ( !SpendingTrackerApp.Instance.Initialised )
			{
				accountsButton.SetTextColor( Utils.getColour( Resource.Color.startup_tab ) );
			}
			this.tabLayout.GetTabAt( this.ACCOUNTS_TAB ).SetCustomView( accountsButton );
		}

		public bool OnNavigationItemSelected( IMenuItem item )
		{
			// Each selection swaps the content container with a fade; fragments are created on
			// first use and reused afterwards. An unmatched id commits a transaction with no
			// replace.
			var transaction = this.SupportFragmentManager.BeginTransaction();
			transaction.SetCustomAnimations( Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut );
			switch ( item.ItemId )
			{
			case Resource.Id.summaryTab:
			{
				if ( summaryFragment == null )
				{
					this.summaryFragment = new SummaryFragment();
				}
				transaction.Replace( Resource.Id.content, this.summaryFragment, TAB_FRAGMENT );
				break;
			}
			case Resource.Id.transactionsTab:
			{
				if ( transactionsFragment == null )
				{
					this.transactionsFragment = new TransactionsFragment();
				}
				transaction.Replace( Resource.Id.content, transactionsFragment, TAB_FRAGMENT );
				break;
			}
			case Resource.Id.reportsTab:
			{
				if ( reportsFragment == null )
				{
					this.reportsFragment = new ReportsFragment( false );
				}
				transaction.Replace( Resource.Id.content, reportsFragment, TAB_FRAGMENT );
				break;
			}
			case Resource.Id.categoriesTab:
			{
				if ( categoriesFragment == null )
				{
					this.categoriesFragment = new CategoriesFragment();
				}
				transaction.Replace( Resource.Id.content, categoriesFragment, TAB_FRAGMENT );
				break;
			}
			case Resource.Id.accountsTab:
			{
				if ( accountsFragment == null )
				{
					this.accountsFragment = new ProfilesFragment();
				}
				transaction.Replace( Resource.Id.content, accountsFragment, TAB_FRAGMENT );
				break;
			}
			}
			// Allowing state loss means a selection applied after the state was saved does not
			// throw.
			transaction.CommitAllowingStateLoss();
			return true;
		}

		public bool OnNavigationItemDeselected( IMenuItem item ) 
		{
			return true;
		}

		public void OnPageSelected( int position )
		{
			// Changing page dismisses any visible hint and ends the action modes of the list
			// fragments so they do not carry over to another page.
			HintHandler.Instance.dismissHintOnUIThread( false );
			if ( this.transactionsFragment != null )
			{
				this.transactionsFragment.finishActionMode();
			}
			if ( this.categoriesFragment != null )
			{
				this.categoriesFragment.finishActionMode();
			}
			if ( this.accountsFragment != null )
			{
				this.accountsFragment.finishActionMode();
			}
		}

		public void OnPageScrollStateChanged( int state )
		{}

		public void OnPageScrolled( int position, float positionOffset, int positionOffsetPixels)
		{}

		/// <summary>
		/// Converts a bottom-bar menu id to this form's tab index; unknown ids give Summary. On a
		/// phone the Reports id yields -1.
		/// </summary>
		public int getBottomTabFromId( int id )
		{
			if ( id == Resource.Id.summaryTab )
			{
				return this.SUMMARY_TAB;
			}
			else if ( id == Resource.Id.transactionsTab )
			{
				return this.TRANSACTIONS_TAB;
			}
			else if ( id == Resource.Id.reportsTab )
			{
				return this.REPORTS_TAB;
			}
			else if ( id == Resource.Id.categoriesTab )
			{
				return this.CATEGORIES_TAB;
			}
			else if ( id == Resource.Id.accountsTab )
			{
				return this.ACCOUNTS_TAB;
			}

			return this.SUMMARY_TAB;
		}

		public int getBottomIdFromTab( int tab, bool deviceFolded = false, bool wasTablet = false )
		{
			// Compares tab against this form's indices. When deviceFolded, tab is in the previous
			// form's numbering and is translated: on a phone after a tablet, 2 (Reports) becomes
			// Summary, 3 Categories and 4 Accounts; on a tablet after a phone, 2 becomes
			// Categories and 3 Accounts.
			if ( tab == this.SUMMARY_TAB )
			{
				return Resource.Id.summaryTab;
			}
			else if ( tab == this.TRANSACTIONS_TAB )
			{
				return Resource.Id.transactionsTab;
			}
			else if ( tab == this.REPORTS_TAB )
			{
				if ( deviceFolded )
				{
					return Resource.Id.categoriesTab;
				}
				return Resource.Id.reportsTab;
			}
			else if ( tab == this.CATEGORIES_TAB )
			{
				if ( deviceFolded )
				{
					if ( wasTablet )
					{
						return Resource.Id.summaryTab;
					}
					return Resource.Id.accountsTab;
				}
				return Resource.Id.categoriesTab;
			}
			else if ( tab == this.ACCOUNTS_TAB )
			{
				if ( deviceFolded 
					&& wasTablet )
				{
					return Resource.Id.categoriesTab;
				}
				return Resource.Id.accountsTab;
			}
			else if ( tab == 4 )
			{
				return Resource.Id.accountsTab;
			}

			return Resource.Id.summaryTab;
		}

		private int getTabIndexFromSavedIndex( int tab, bool deviceFolded = false, bool wasTablet = false )
		{
			// Same translation for the tab strip, as indices. Tablet to phone: 2 goes to 0, 3 to
			// 2, 4 to 3. Phone to tablet: 2 goes to 3, 3 to 4. Without a switch the index is kept,
			// and anything outside 0 to 4 gives 0.
			switch ( tab )
			{
			case 0:
			case 1:
				return tab;
			case 2:
				if ( deviceFolded )
				{
					if ( wasTablet )
					{
						return 0;
					}
					return 3;
				}
				return 2;
			case 3:
				if ( deviceFolded )
				{
					if ( wasTablet )
					{
						return 2;
					}
					return 4;
				}
				return 3;
			case 4:
				if ( deviceFolded )
				{
					return 3;
				}
				return 4;
			default:
				return 0;
			}
		}

		private bool showConsent()
		{
			// Consent is sought only if not already requested, for users without the pro upgrade,
			// after the primary hints have been shown, and while this activity is the current one.
			return !this.consentRequested
				&& !Utils.optionEnabled( "com.telririx.spendingtracker.pro_upgrade" )
				&& HintHandler.arePrimaryHintsShown()
				&& this == SpendingTrackerApp.Instance.CurrentActivity;
		}

		private void handleConsent( ConsentMessage msg )
		{
			this.gatherConsentAndLoadAd();
		}

		public void gatherConsentAndLoadAd()
		{
			lock ( this.mutex )
			{
				// Check and flag happen under the lock. While NagManager is nagging or its
				// WHATS_NEW_SHOWN option is off, the request is parked in ConsentPending instead.
				if ( !this.showConsent() ) return;

				if ( NagManager.Instance.Nagging || !Utils.optionEnabled( NagManager.WHATS_NEW_SHOWN ) )
				{
					NagManager.Instance.ConsentPending = true;
					return;
				}

				this.consentRequested = true;
			}

			// A banner load is attempted both after gathering completes and right away, so consent
			// stored earlier allows an ad without waiting; adsInitialised makes the second call do
			// nothing.
			var consentInformation = UserMessagingPlatform.GetConsentInformation( this );
			this.gatherConsent( ( consentError ) =>
			{
				Utils.logDebug( "Consent info gathered" );

				if ( consentError != null )
				{
					Utils.logDebug( "Error: " + consentError );
					// Clearing the flag lets the next ConsentMessage retry, while earlier consent
					// may still allow the banner below.
					this.consentRequested = false; // try again
				}

				if ( consentInformation.CanRequestAds() )
				{
					this.loadBannerAd();
				}
			} );

			if ( consentInformation.CanRequestAds() )
			{
				this.loadBannerAd();
			}
		}

		public void gatherConsent( Action<FormError> consentGatheringComplete )
		{
			ConsentDebugSettings debugSettings = new ConsentDebugSettings.Builder( this )
				.Build();

			ConsentRequestParameters debugParams = new ConsentRequestParameters.Builder()
				.SetConsentDebugSettings( debugSettings )
				.Build();

			var consentInformation = UserMessagingPlatform.GetConsentInformation( this );
			// Refreshes the consent status, then shows the form only if the platform requires it.
			// The callback receives null on success, the form's error, or the update error.
			consentInformation.RequestConsentInfoUpdate(
				this,
				debugParams,
				new ConsentInformationOnConsentInfoUpdateSuccessListener(
					() =>
					{
						// The status is read before the form is shown; when it was 2 and the form
						// closed without error, NagManager adjusts its significant events.
						var consentStatus = consentInformation.ConsentStatus;
						UserMessagingPlatform.LoadAndShowConsentFormIfRequired(
							this,
							new ConsentFormOnConsentFormDismissedListener(
								( formError ) =>
								{
									if ( formError == null && consentStatus == 2 )
									{
										NagManager.Instance.adjustSignificantEventsForConsent();
									}
									consentGatheringComplete( formError );
								}
							)
						);
					}
				),
				new ConsentInformationOnConsentInfoUpdateFailureListener(
					( consentUpdateError ) =>
					{
						consentGatheringComplete( consentUpdateError );
					}
				)
			);
		}

		/// <summary>
		/// Adapts a C# action to the Java success listener; deriving from Java.Lang.Object gives it
		/// the JNI peer the SDK needs.
		/// </summary>
		internal class ConsentInformationOnConsentInfoUpdateSuccessListener
			: Java.Lang.Object, IConsentInformationOnConsentInfoUpdateSuccessListener
		{
			private readonly Action onSuccess;

			public ConsentInformationOnConsentInfoUpdateSuccessListener( Action onSuccess )
			{
				this.onSuccess = onSuccess;
			}

			public void OnConsentInfoUpdateSuccess()
			{
				onSuccess();
			}
		}

		/// <summary>
		/// Same adapter for the update failure callback, passing the FormError through.
		/// </summary>
		internal class ConsentInformationOnConsentInfoUpdateFailureListener
			: Java.Lang.Object, IConsentInformationOnConsentInfoUpdateFailureListener
		{
			private readonly Action<FormError> onFailure;

			public ConsentInformationOnConsentInfoUpdateFailureListener( Action<FormError> onFailure )
			{
				this.onFailure = onFailure;
			}

			public void OnConsentInfoUpdateFailure( FormError error )
			{
				onFailure( error );
			}
		}

		/// <summary>
		/// Same adapter for form dismissal, passing the possibly null FormError through.
		/// </summary>
		internal class ConsentFormOnConsentFormDismissedListener
			: Java.Lang.Object, IConsentFormOnConsentFormDismissedListener
		{
			private readonly Action<FormError> onDismissed;

			public ConsentFormOnConsentFormDismissedListener( Action<FormError> onDismissed )
			{
				this.onDismissed = onDismissed;
			}

			public void OnConsentFormDismissed( FormError formError )
			{
				onDismissed( formError );
			}
		}

		public void loadBannerAd()
		{
			// adsInitialised is set before posting, so repeated calls create one banner per
			// activity. The posted work re-checks showAds because it may have changed before it
			// runs.
			if ( this.adsInitialised ) return;
			if ( !this.showBannerAds() ) return;

			this.adsInitialised = true;

			new Handler( Looper.MainLooper ).Post( () =>
			{
				if ( !Utils.showAds() )
				{
					Utils.logDebug( "Abandon ad creation, upgrade restored" );
					return;
				}

				Utils.logDebug( "Create Ad" );
				this.bannerAd = new AdView( this );
				this.bannerAd.Id = Resource.Id.bannerAd;
				this.bannerAd.AdUnitId = "YOUR_BANNER_AD_UNIT_ID";

				// Adaptive banner width in dp: 1080 pixels at density 2.75 is 392.7, truncated to
				// 392.
				float density = Android.Content.Res.Resources.System.DisplayMetrics.Density;
				int dpWidth = (int)( Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels / density );

				this.bannerAd.AdSize = AdSize.GetCurrentOrientationAnchoredAdaptiveBannerAdSize(
					this,
					dpWidth
				);

				// Landscape phones host the banner in a LinearLayout, centred; otherwise
				// RelativeLayout params are used so setAdConstraints can add rules to them.
				if ( !Utils.isPortrait()
					 && !Utils.isTablet()
				) // landscape phone
				{
					LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(
						LinearLayout.LayoutParams.WrapContent,
						LinearLayout.LayoutParams.WrapContent
					);
					layoutParams.Gravity = GravityFlags.CenterHorizontal;
					this.bannerAd.LayoutParameters = layoutParams;
				}
				else
				{
					RelativeLayout.LayoutParams adViewLP = new RelativeLayout.LayoutParams(
						RelativeLayout.LayoutParams.MatchParent,
						RelativeLayout.LayoutParams.WrapContent
					);
					adViewLP.AddRule( LayoutRules.CenterHorizontal );
					this.bannerAd.LayoutParameters = adViewLP;
				}

				// The listener owns loading and retries; the view joins the layout only when its
				// OnAdLoaded runs.
				this.bannerAd.AdListener = new BannerAdListener( this );
				( (BannerAdListener)this.bannerAd.AdListener ).start();
			} );
		}

		private bool showBannerAds()
		{
			var height = Utils.getDeviceHeight( this );
			var density = Android.Content.Res.Resources.System.DisplayMetrics.Density;
			// In portrait the height divided by density must exceed 480: 1920 at density 3 gives
			// 640 and passes, 1280 gives about 427 and fails. Landscape skips the height test.
			return Utils.showAds() 
				&& NagManager.Instance.IsBannerAdOn 
				&& HintHandler.arePrimaryHintsShown() 
				&& (
					!Utils.isPortrait()
					|| 
						!(
							(float)height / density <= (float)480
						)
				);
		}

		private void handleIAP( IAPMessage msg )
		{
			// Only the two ad-related purchase messages are handled, with all UI work on the UI
			// thread.
			if ( msg.Type != IAPMessage.MessageType.RemoveAds && msg.Type != IAPMessage.MessageType.ShowAds )
			{
				return;
			}

			this.RunOnUiThread( () =>
			{
				if ( msg.Type == IAPMessage.MessageType.RemoveAds )
				{
					Utils.logDebug( "Remove ads" );

					// Removal tears down the banner as OnDestroy does, then reflows the layout
					// without it.
					if ( this.bannerAd != null )
					{
						( (BannerAdListener)this.bannerAd.AdListener ).stop();

						if ( this.bannerAd.Parent != null )
						{
							// Remove the ad; there is nothing more that I can do if there was an error
							( (ViewGroup)this.bannerAd.Parent ).RemoveView( this.bannerAd );
						}
                        try
                        {
							this.bannerAd.Destroy();
							this.bannerAd = null;
                        }
						catch ( Exception e )
						{
							Utils.logDebug( e.Message );
						}
						this.setAdConstraints();
					}
				}
				else if ( msg.Type == IAPMessage.MessageType.ShowAds )
				{
					Utils.logDebug( "Show ads" );
					var message = "It looks like your Pro Upgrade is no longer valid.\n\n"
						+ "This can happen sometimes after an app update when you have multiple Google Accounts on your device.\n\n"
						+ "If this is the case, or you believe it should still be valid, please contact us below and we can provide a Promo Code to put the Pro Upgrade back.";

					// Set by Cancel and read on dismissal, so only a cancelled dialog restarts the
					// consent and banner flow.
					var showConsent = false;
					var dialog = new MaterialDialog( this, MaterialDialog.DEFAULT_BEHAVIOR )
						.Title( null, "Info" )
						.Message( null, message )
						.PositiveButton( null, "Contact Support", new SimpleDialogCallback( () =>
						{
							// Same device details as the Feedback menu item, with a Pro Upgrade
							// subject.
							var intent = new Intent( Intent.ActionSend );
							intent.SetType( "message/rfc822" );
							intent.PutExtra( Intent.ExtraEmail, new string[] { "support@telririx.example" } );
							string subject = "Spending Tracker Android - Pro Upgrade";
							intent.PutExtra( Intent.ExtraSubject, subject );
							string ls_os_version = Android.OS.Build.Manufacturer;
							string ls_model = Android.OS.Build.Model;
							PackageInfo packageinfo;
							if ( OperatingSystem.IsAndroidVersionAtLeast( 33 ) )
							{
								packageinfo = Android.App.Application.Context.PackageManager.GetPackageInfo( this.PackageName, PackageManager.PackageInfoFlags.Of( 0 ) );
							}
							else
							{
								packageinfo = Android.App.Application.Context.PackageManager.GetPackageInfo( this.PackageName, 0 );
							}
							string ls_app_version = packageinfo.VersionName;
							string ls_os_version_no = Android.OS.Build.VERSION.Release;
							string region = Java.Util.Locale.Default.DisplayCountry;

							string message = "\n\nMake: {0}, \nModel: {1}, \nVersion: {2}, \nOS: {3}, \nRegion: {4}";

				            message = string.Format(
					            message,
								ls_os_version,
								ls_model,
								ls_app_version,
								ls_os_version_no,
								region
				            );

							intent.PutExtra( Intent.ExtraText, message.ToString() );

							try
							{
								this.StartActivity( Intent.CreateChooser( intent, "Send mail..." ) );

							}
							catch ( ActivityNotFoundException )
							{
								Toast.MakeText( this, "There are no email clients installed.", ToastLength.Short ).Show();
							}
                        }, SimpleDialogCallback.Type.Negative ) )
						.NegativeButton( null, "Cancel", new SimpleDialogCallback( () =>
						{
							showConsent = true;
						}, SimpleDialogCallback.Type.Negative ) );
					DialogCallbackExtKt.OnDismiss( dialog, new DialogDismissListener( () =>
					{
						if ( showConsent )
						{
							this.gatherConsentAndLoadAd();
						}
					} ) );
					dialog.Show();
				}

				// Rebuilds the options menu so Remove Ads matches the new purchase state.
				this.InvalidateOptionsMenu();
			} );
		}

		private void handleAd( AdMessage msg )
		{
			// Loading is skipped while an interstitial is held; showing is attempted separately
			// and does nothing if none has loaded yet.
			if ( msg.Load && this.interstitialAd == null )
			{
				this.loadInterstitial( msg.Mode );
			}

			if ( msg.Show )
			{
				this.displayInterstitial( msg.Mode );
			}
		}

		private void loadInterstitial( InterstitialMode mode )
		{
			// Requires interstitials enabled, NagManager permission for all modes, primary hints
			// shown and consent that allows ads.
			if ( !Utils.showInterstitialAds()
				|| !NagManager.Instance.showInterstitial( InterstitialMode.All )
				|| !HintHandler.arePrimaryHintsShown()
				|| !UserMessagingPlatform.GetConsentInformation( this ).CanRequestAds()
			)
			{
				return;
			}

			// Exit-mode loads are posted to the main looper; other modes load straight away.
			if ( mode == InterstitialMode.Exit )
			{
				new Handler( Looper.MainLooper ).Post( () =>
				{
					this.loadInterstitialAd( mode );
				} );
			}
			else
			{
				this.loadInterstitialAd( mode );
			}
			return;
		}

		private void loadInterstitialAd( InterstitialMode mode )
		{
			// An empty extras bundle is attached for the AdMob adapter; InterstitialAdListener
			// stores the result.
			var builder = new AdRequest.Builder();
			var extras = new Bundle();
			builder.AddNetworkExtrasBundle( Java.Lang.Class.FromType( typeof( AdMobAdapter ) ), extras );
			var adRequest = builder.Build();
			string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
			InterstitialAd.Load( this, adUnitId, adRequest, new InterstitialAdListener( this, mode ) );
		}

		
		public void displayInterstitial( InterstitialMode mode )
		{
			if ( !Utils.showInterstitialAds() )
			{
				return;
			}

			// Showing also needs NagManager's gap since the last interstitial to have expired; the
			// show is recorded before it happens.
			if ( ( this.interstitialAd != null )
				 && NagManager.Instance.interstitialGapHasExpired() )
			{
				NagManager.Instance.interstitialShown( mode );

				this.interstitialAd.Show( this );
				// Free this ad so that another may be loaded
				this.interstitialAd = null;
			}
		}

		/// <summary>
		/// Binding shim that registers a managed OnAdLoaded against the Java
		/// onAdLoaded(InterstitialAd) signature, so the SDK's load callback reaches the C#
		/// override.
		/// </summary>
		public abstract class InterstitialCallbackHack : InterstitialAdLoadCallback
		{
			private static Delegate cb_onAdLoaded;
			[Register( "onAdLoaded", "(Lcom/google/android/gms/ads/interstitial/InterstitialAd;)V", "GetOnAdLoadedHandler" )]
			public virtual void OnAdLoaded( InterstitialAd interstitialAd )
			{}

			private static Delegate GetOnAdLoadedHandler()
			{
				// The marshalling delegate is created once and cached in the static field.
				if ( cb_onAdLoaded == null )
					cb_onAdLoaded = JNINativeWrapper.CreateDelegate( (Action<IntPtr, IntPtr, IntPtr>)n_onAdLoaded );
				return cb_onAdLoaded;
			}

			private static void n_onAdLoaded( IntPtr jnienv, IntPtr native__this, IntPtr native_p0 )
			{
				// Resolves the callback and the ad from their JNI handles without taking
				// ownership, then dispatches to the virtual method.
				InterstitialCallbackHack __this = Java.Lang.Object.GetObject<InterstitialCallbackHack>( jnienv, native__this, JniHandleOwnership.DoNotTransfer );
				InterstitialAd p0 = Java.Lang.Object.GetObject<InterstitialAd>( native_p0, JniHandleOwnership.DoNotTransfer );
				__this.OnAdLoaded( p0 );
			}
		}

		/// <summary>
		/// Drives banner loading: start queues a load, failures before the first success retry
		/// later, and the first success inserts the view into the layout.
		/// </summary>
		private class BannerAdListener : AdListener
		{
			private TabActivity tabActivity;
			/// <summary>
			/// Becomes true on the first successful load; from then on start and OnAdFailedToLoad
			/// queue nothing, and OnSaveInstanceState saves this flag.
			/// </summary>
			public bool firstAdLoaded = false;
			private Handler refreshHandler = new Handler( Looper.MainLooper );
			private Java.Lang.Runnable refreshRunnable;

			public BannerAdListener( TabActivity tabActivity )
			{
				this.tabActivity = tabActivity;
				// Builds a request with AdMob network colour extras that differ between tablet or
				// portrait and landscape phone, then loads it; load exceptions are swallowed. The
				// null check lets a queued run after teardown do nothing.
				this.refreshRunnable = new Java.Lang.Runnable( () =>
				{
					if ( this.tabActivity.bannerAd == null )
					{
						// disposed
						return;
					}

					Utils.logDebug( "Create Ad Builder" );
					AdRequest.Builder builder = new AdRequest.Builder();
					var extras = new Bundle();
					if ( Utils.isTablet() || Utils.isPortrait() )
					{
						extras.PutString( "color_bg", "F1EEE4" );
						extras.PutString( "color_bg_top", "F1EEE4" );
						extras.PutString( "color_border", "F1EEE4" );
						extras.PutString( "color_link", "005EBD" );
						extras.PutString( "color_text", "684B3C" );
						extras.PutString( "color_url", "008000" );
					}
					else
					{
						extras.PutString( "color_bg", "272727" );
						extras.PutString( "color_bg_top", "272727" );
						extras.PutString( "color_border", "272727" );
						extras.PutString( "color_text", "E6E6E6" );
					}
					builder.AddNetworkExtrasBundle( Java.Lang.Class.FromType( typeof( AdMobAdapter ) ), extras );
					AdRequest adRequest = builder.Build();
					Utils.logDebug( "Device is showing " + ( adRequest.IsTestDevice( tabActivity ) ? "test" : "live" ) + " ads" );
					// Start loading the ad
					try
					{
						this.tabActivity.bannerAd.LoadAd( adRequest );
					}
					catch { }
				} );
			}

			public void start()
			{
				// Queues a load only before the first ad loads, while a banner exists and the
				// primary hints have been shown.
				if ( !this.firstAdLoaded 
					&& this.tabActivity.bannerAd != null
					&& HintHandler.arePrimaryHintsShown() 
				)
				{
					this.refreshHandler.Post( this.refreshRunnable );
				}
			}

			public void stop()
			{
				// Cancels any queued or delayed run of the load runnable.
				this.refreshHandler.RemoveCallbacks( this.refreshRunnable );
			}

			public override void OnAdLoaded()
			{
				Utils.logDebug( "Banner Ad has loaded" );

				// Only the first load inserts the view; later loads, a disabled banner or a
				// destroyed banner stop here.
				if ( this.firstAdLoaded 
					 || !NagManager.Instance.IsBannerAdOn
					 || this.tabActivity.bannerAd == null )
				{
					return;
				}

				this.firstAdLoaded = true;
				// Index 0 on tablets and landscape phones, 1 on portrait phones.
				var index = Utils.isTablet() || !Utils.isPortrait() ? 0 : 1;
				if ( !Utils.isPortrait() 
					 && !Utils.isTablet() ) // landscape phone
				{
					// Landscape phone: in the LinearLayout the child at 0 is removed when there
					// are two or more children, and the banner takes that slot.
					ViewGroup content = ( (Activity)this.tabActivity ).FindViewById<ViewGroup>( Resource.Id.mainContent );
					if ( content is LinearLayout )
					{
						if ( content.ChildCount > 1 )
						{
							content.RemoveViewAt( index );
						}
						content.AddView( this.tabActivity.bannerAd, index );
					}
				}
				else
				{
					// Otherwise the banner is added to the RelativeLayout while it has no parent,
					// and the container rules are rebuilt around it.
					ViewGroup content = ( (Activity)this.tabActivity ).FindViewById<ViewGroup>( Resource.Id.mainContent );
					if ( content is RelativeLayout
						&& this.tabActivity.bannerAd.Parent == null
					)
					{
						if ( this.tabActivity == null )
						{
							Utils.logDebug( "TabActivity is null" );
						}
						if ( content == null )
						{
							Utils.logDebug( "content is null" );
						}
						if ( this.tabActivity.bannerAd == null )
						{
							Utils.logDebug( "bannerAd is null" );
						}
						content.AddView( this.tabActivity.bannerAd, index );
						this.tabActivity.setAdConstraints();
					}
				}
			}

			public override void OnAdFailedToLoad( LoadAdError error )
			{
				Utils.logDebug( "Banner Ad has failed to load: " + error.Code );
				// Before the first success, any queued retry is replaced by one after 60000 ms,
				// one minute.
				if ( !this.firstAdLoaded 
					 && this.tabActivity.bannerAd != null )
				{
					this.refreshHandler.RemoveCallbacks( this.refreshRunnable );
					this.refreshHandler.PostDelayed( this.refreshRunnable, 60000 );
				}
			}

			public override void OnAdClosed()
			{}

			public override void OnAdOpened()
			{}
		}

		class InterstitialAdListener : InterstitialCallbackHack
		{
			private TabActivity tabActivity;
			private InterstitialMode mode;

			public InterstitialAdListener( TabActivity tabActivity, InterstitialMode mode )
			{
				this.tabActivity = tabActivity;
				this.mode = mode;
			}

			/// <summary>
			/// Stores the loaded interstitial on the activity with its mode; a startup-mode ad is
			/// shown as soon as it loads, others wait for displayInterstitial.
			/// </summary>
			public override void OnAdLoaded( InterstitialAd interstitialAd )
			{
				Utils.logDebug( "Interstitial Ad has loaded" );

				if ( interstitialAd == null )
				{
					return;
				}

				tabActivity.interstitialAd = interstitialAd;
				tabActivity.interstitialAd.SetMode( this.mode );

				if ( tabActivity.interstitialAd.GetMode() == InterstitialMode.Startup )
				{
					tabActivity.displayInterstitial( tabActivity.interstitialAd.GetMode() );
				}
			}

			public override void OnAdFailedToLoad( LoadAdError error )
			{
				Utils.logDebug( "Interstitial Ad failed to load: " + error.Code );
				// Clearing the slot lets handleAd request another.
				tabActivity.interstitialAd = null;
			}
		}

		/// <summary>
		/// Pager adapter over two parallel lists: position i gives the i-th added fragment and
		/// title, so tab order is the order of addFragment calls. The visibility-hint behaviour is
		/// passed to the base constructor.
		/// </summary>
		[Obsolete]
		private class ViewPagerAdapter : FragmentPagerAdapter
		{
			private List<Fragment> mFragmentList = new List<Fragment>();

			private List<string> mFragmentTitleList = new List<string>();

			public ViewPagerAdapter( FragmentManager manager ) : base( manager, FragmentPagerAdapter.BehaviorSetUserVisibleHint )
			{
			}

			#region implemented abstract members of PagerAdapter

			public override Fragment GetItem( int position )
			{
				// Positions outside the list throw from the List indexer.
				return mFragmentList[ position ];
			}

			public override int Count
			{
				get
				{
					return mFragmentList.Count;
				}
			}

			public void addFragment( Fragment fragment, string title )
			{
				mFragmentList.Add( fragment );
				mFragmentTitleList.Add( title );
			}

			public override Java.Lang.ICharSequence GetPageTitleFormatted( int position )
			{
				return new Java.Lang.String( mFragmentTitleList[ position ] );
			}
			#endregion
		}

		/// <summary>
		/// Same fragment list as ViewPagerAdapter with the default behaviour; titles are stored but
		/// no page title override is provided.
		/// </summary>
		[Obsolete]
		private class BottomPagerAdapter : FragmentPagerAdapter
		{
			private List<Fragment> mFragmentList = new List<Fragment>();

			private List<string> mFragmentTitleList = new List<string>();

			public BottomPagerAdapter( FragmentManager fm ) : base( fm )
			{
			}

			#region implemented abstract members of PagerAdapter

			public override Fragment GetItem( int position )
			{
				return mFragmentList[ position ];
			}

			public override int Count
			{
				get
				{
					return mFragmentList.Count;
				}
			}

			public void addFragment( Fragment fragment, string title )
			{
				mFragmentList.Add( fragment );
				mFragmentTitleList.Add( title );
			}
			#endregion
		}
	}
}
