/*
 * Hosts the three action-bar tabs (menu, chart, operation panel) and acts as the shared shell for
 * them. The first tab comes from the "extraTab" intent extra, or from the saved bundle after
 * recreation. Whatever is stored in ParentFragment gets first say over the back button and
 * receives connection events, which are moved onto the UI thread. UpdateButtons sets the list
 * behind the options menu, and OnOptionsItemSelected routes clicks back to each button's callback.
 * Back, Home and a language change lead to Logout, which stops the menu and action services,
 * starts a new session and finishes the activity.
 */
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.CoreShared.Singletons;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using Android.Content;
using QuavaRel.DiagnosticApp.Core;

namespace QuavaRel.DiagnosticApp.Android
{
	[Activity(Label = "MiConnect", WindowSoftInputMode = SoftInput.AdjustPan, Theme = "@style/CaldazaAppTheme")]
	public class TabBarActivity : Activity, IConnectionListener, ITabActivity
	{
		/// <summary>
		/// Buttons shown in the options menu. UpdateButtons replaces them and OnDestroy clears
		/// them; while this is null, no options menu is shown, not even About and Help.
		/// </summary>
		private ButtonItem[] _currentList;
		const string _keyCurrentTab = "curTab";
		const string _tagLogout = "logoutDlg1";

		/// <summary>
		/// CommitAllowingStateLoss lets the confirmation be added even after instance state has
		/// been saved, instead of throwing.
		/// </summary>
		private void LogoutDialog()
		{
			LogoutFragment logout = new LogoutFragment();
			var trans = FragmentManager.BeginTransaction();
			trans.Add(logout, _tagLogout);
			trans.CommitAllowingStateLoss();
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Without an active profile there is nothing to show, so Logout finishes the activity
			// and the return skips the tab setup.
			if (ProfileManager.Instance.ActiveProfile == null) { Logout(); return; }

			Window.AddFlags(WindowManagerFlags.KeepScreenOn);

			ActionBar.SetDisplayHomeAsUpEnabled(true);

			SetContentView(Resource.Layout.menu);

			ActionBar actionBar = this.ActionBar;
			actionBar.NavigationMode = ActionBarNavigationMode.Tabs;

			// The tags 0, 1 and 2 are the indexes compared with selectedTab below and stored by
			// OnSaveInstanceState.
			ActionBar.Tab tab1 = ActionBar.NewTab().SetText(Resources.GetString(Resource.String.menu_main_tab)).SetTag(0);
			ActionBar.Tab tab2 = ActionBar.NewTab().SetText(Resources.GetString(Resource.String.chart_main_tab)).SetTag(1);
			ActionBar.Tab tab3 = ActionBar.NewTab().SetText(Resources.GetString(Resource.String.operation_main_tab)).SetTag(2);

			int firstTab = Intent.GetIntExtra("extraTab", -1);

			// Finish only schedules the close; the rest of OnCreate still runs.
			if (firstTab == -1) // Something went wrong
			{
				Finish();
			}

			int selectedTab = firstTab;

			if (bundle != null) // Restore from last selection
			{
				// A saved selection wins over the intent extra. Example: started with extraTab 1,
				// then rotated while on tab 2, the activity comes back on tab 2. If the key is
				// missing, firstTab is used.
				selectedTab = bundle.GetInt(_keyCurrentTab, firstTab);
			}

			tab1.SetTabListener(new MenuTabListener(this));
			actionBar.AddTab(tab1, selectedTab == 0);

			tab2.SetTabListener(new ChartTabListener(this));
			ActionBar.AddTab(tab2, selectedTab == 1);

			tab3.SetTabListener(new OperationPanelTabListener(this));
			ActionBar.AddTab(tab3, selectedTab == 2);
		}




		public override void OnBackPressed()
		{
			// The current tab fragment may consume the back press by returning true; otherwise the
			// logout confirmation is shown.
			if (ParentFragment != null && ParentFragment.BackButtonPressed()) { return; }

			LogoutDialog();
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// Stores the index set with SetTag in OnCreate, so the same tab can be reselected
			// after recreation.
			outState.PutInt(_keyCurrentTab, (int)ActionBar.SelectedTab.Tag);
		}

		/// <summary>
		/// These ids are checked before the button list in OnOptionsItemSelected, so no
		/// ButtonItem.Tag may be 128 or 129.
		/// </summary>
		const int _aboutTag = 128;
		const int _helpTag = 129;
		const string _aboutDialogTag = "about";

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			if (_currentList == null) { return false; }

			foreach (ButtonItem button in _currentList)
			{
				// The item id is the button's Tag, which is how OnOptionsItemSelected matches a
				// click back to its ButtonItem.
				var menuItem = menu.Add(0, button.Tag, 0, button.Name);

				if (button.ShowIfRoom)
				{
					menuItem.SetShowAsAction(ShowAsAction.IfRoom);
				}
			}

			menu.Add(0, _aboutTag, 0, Resource.String.menu_about.GetResourceString());
			menu.Add(0, _helpTag, 0, Resource.String.menu_help.GetResourceString());

			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Order of dispatch: About and Help first, then the Home arrow enabled in OnCreate,
			// then the button list, and finally the base class.
			switch (item.ItemId)
			{
				case _aboutTag:
					var info = new AboutDialog();
					FragmentManager.BeginTransaction().Add(info, _aboutDialogTag).CommitAllowingStateLoss();
					return true;

				case _helpTag:
					AboutDialog.StartHelp(this);
					return true;
			}

			if (item.ItemId == global::Android.Resource.Id.Home)
			{
				LogoutDialog();
				return true;
			}

			// The first button whose Tag matches and has a callback handles the click; matching
			// buttons without a callback fall through to the base class.
			for (int i = 0; i < _currentList.Length; i++)
			{
				if (_currentList[i].Tag != item.ItemId) continue;
				if (_currentList[i].Callback != null)
				{
					_currentList[i].Callback.ButtonClicked(_currentList[i].Name, _currentList[i].Tag);
					return false;
				}
			}

			return base.OnOptionsItemSelected(item);
		}


		protected override void OnStart()
		{
			base.OnStart();
			CurrentConnectionObjectHolder.Instance.ResendCallback();
		}

		protected override void OnResume()
		{
			base.OnResume();

			// When the app language has changed, the session is ended and MainActivity is told to
			// show its language-changed toast.
			if (AppContext.CheckCurrentLanguage())
			{
				MainActivity.ShowLanguageChangedToast = true;
				Logout();
			}
		}

		protected override void OnStop()
		{
			base.OnStop();

			// Stop polling parameters if leave screen
			if (!IsChangingConfigurations)
			{
				Core.Services.Menu.MenuService.Instance.LogOutAll();
				Core.Services.Action.ActionService.Instance.LogoutAction();
			}

		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			_currentList = null;
		}

		public void Connected()
		{
			// The fragment is touched only on the UI thread. It is read inside the lambda, so the
			// fragment attached when the code runs is the one used.
			RunOnUiThread(() =>
			{
				if (ParentFragment == null) return;
				ParentFragment.Connected();
			});
		}

		public void NotConnected()
		{
			RunOnUiThread(() =>
			{
				if (ParentFragment == null) return;
				ParentFragment.ClearData();
			});
		}

		/// <summary>
		/// Receives back presses and connection events; may be null, which the callers check.
		/// </summary>
		public IParentTabFragment ParentFragment
		{
			get;
			set;
		}

		#region frombase

		public void Logout()
		{
			Core.Services.Action.ActionService.Instance.LogoutAction();
			Core.Services.Menu.MenuService.Instance.LogOutAll();
			Core.Services.Action.ActionService.Instance.ClearAllRequests();

			// In non-profile mode the active profile's passwords are cleared so they are not kept
			// after logout.
			if (ProfileManager.Instance.NonProfileMode) { ProfileManager.Instance.ActiveProfile.ClearPassowrds(); }

			// Easy way to invalidate current session
			SessionHodler.NewSession();
			Finish();
		}

		public void UpdateButtons(ButtonItem[] list, bool show)
		{
			try
			{
				_currentList = list;
				// Invalidating makes Android call OnCreateOptionsMenu again with the new list;
				// show additionally opens the menu.
				InvalidateOptionsMenu();
				if (show) OpenOptionsMenu();
			}
			catch (Exception) { }
		}

		public void UpdateTimeoutAndPoints(int timeout, int points)
		{
			// ParentFragment must implement IChartParentFragment here, or the cast throws.
			Core.Services.Action.ActionService.Instance.SetChartInterval(timeout);
			((IChartParentFragment)ParentFragment).SetPointsNumber(points);
		}

		#endregion
	}
}
