/*
 * Holds the side navigation list and its selected entry. NavItems builds six entries lazily on
 * first read, with Hub preselected, and SelectedItem clears every entry's IsSelected before
 * setting the chosen one's. NavCommand navigates to a tapped entry, first showing a Pro-upgrade
 * prompt and checking connectivity for Backups. GoTo lets pages mark their own entry after
 * navigation. windowSizeChanged resizes the entries for snapped or full layout.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Models;
using SpendingTracker.Services;
using System.Collections.Generic;
using System;
using GalaSoft.MvvmLight.Messaging;

namespace SpendingTracker.ViewModels
{
	public class NavViewModel : MyViewModelBase
	{
		/// <summary>
		/// GoTo indexes NavItems by casting this enum, so its order must match the order of the
		/// entries added in NavItems: Hub at 0 through Backups at 5.
		/// </summary>
		public enum NavIndex { Hub, Transactions, Reports, Categories, Accounts, Backups};

		INavigationService navService;
		IAlertService alertService;
		IAppService appService;

		public NavViewModel(INavigationService navService, IAlertService alertService, IAppService appService)
		{
			this.navService = navService;
			this.alertService = alertService;
			this.appService = appService;
		}

		/** Properties **/
		public const string SelectedItemPropertyName = "SelectedItem";
		/// <summary>
		/// The last entry committed by GoTo or NavCommand; NavCommand reselects it before deciding
		/// where to go.
		/// </summary>
		private NavItem previousSelectedItem;
		private NavItem selectedItem;
		public NavItem SelectedItem
		{
			get { return selectedItem; }
			set
			{
				// Null values are ignored, so the current selection is kept.
				if (selectedItem == value || value == null)
				{
					return;
				}

				selectedItem = value;
				setIsSelected(selectedItem);

				RaisePropertyChanged(SelectedItemPropertyName);
			}
		}

		public const string NavItemsPropertyName = "NavItems";
		private List<NavItem> navItems;
		public List<NavItem> NavItems
		{
			get {
				// lazily create the list if it is null
				if (navItems != null)
				{
					return navItems;
				}

				navItems = new List<NavItem>();
				// Hub starts with IsSelected set, although selectedItem stays null until something
				// assigns it.
				navItems.Add(new NavItem { Name = "Hub", Icon = "ms-appx:///Assets/172-pricetag@2x.png", PageName = PageName.Hub, Tooltip = "Hub: Alt+H", AccKey = "Alt H", IsSelected = true });
				navItems.Add(new NavItem { Name = "Transactions", Icon = "ms-appx:///Assets/162-receipt@2x.png", PageName = PageName.TransactionsPage, Tooltip = "Transactions: Alt+T", AccKey = "Alt T" });
				navItems.Add(new NavItem { Name = "Reports", Icon = "ms-appx:///Assets/16-line-chart@2x.png", PageName = PageName.ReportsPage, Tooltip = "Reports: Alt+R", AccKey = "Alt R" });
				navItems.Add(new NavItem { Name = "Categories", Icon = "ms-appx:///Assets/33-cabinet@2x.png", PageName = PageName.CategoriesPage, Tooltip = "Categories: Alt+C", AccKey = "Alt C" });
				navItems.Add(new NavItem { Name = "Accounts", Icon = "ms-appx:///Assets/112-group@2x.png", PageName = PageName.ProfilesPage, Tooltip = "Accounts: Alt+A", AccKey = "Alt A" });
				navItems.Add(new NavItem { Name = "Backups", Icon = "ms-appx:///Assets/56-cloud@2x.png", PageName = PageName.BackupsPage, Tooltip = "Backups: Alt+B", AccKey = "Alt B" });

				return navItems;
			}
			set
			{
				if (navItems == value)
				{
					return;
				}

				navItems = value;
				RaisePropertyChanged(NavItemsPropertyName);
			}
		}

		RelayCommand<NavItem> navCommand;

		/** Command **/
		public RelayCommand<NavItem> NavCommand
		{
			get
			{
				return navCommand ?? (navCommand = new RelayCommand<NavItem>(
					async (param) =>
					{
						// Ignores null and a tap on the already committed entry, and first
						// restores the previous selection.
						if (param != null && param != previousSelectedItem)
						{
							SelectedItem = previousSelectedItem;
							// For Backups, a true result from the upgrade prompt, or a missing
							// connection (after an error alert), leaves the selection on the
							// previous entry and navigates to that entry's page. Otherwise
							// execution falls through and selects Backups.
							if (param.Name == "Backups")
							{
								bool show = await appService.showProUpgradeAlert("To 'Backup & Restore' your data you need to upgrade to the 'Pro' version of Spending Tracker.") == true ? true : false;
								if (show)
								{
									navService.NavigateTo(selectedItem.PageName);
									return;
								} else
								{
									if (!appService.hasInternet())
									{
										alertService.showAsync("Please check your internet connection. If that seems ok, then please try again a bit later.", AlertType.Error);
										navService.NavigateTo(selectedItem.PageName);
										return;
									}
								}
							}
							SelectedItem = param;
							navService.NavigateTo(selectedItem.PageName);
						}
					}
				));
			}
		}

		/** Method Impl **/
		public void GoTo(NavIndex index)
		{
			// Does nothing until NavItems has been read once. It also records the entry as
			// previousSelectedItem, so NavCommand treats it as committed.
			if(navItems != null)
			{
				SelectedItem = navItems[(int)index];
				previousSelectedItem = selectedItem;
			}
		}
		
		private void setIsSelected(NavItem selectedItem)
		{
			foreach (NavItem ni in navItems)
			{
				ni.IsSelected = false;
			}

			selectedItem.IsSelected = true;
		}

		public override void windowSizeChanged(bool snapped)
		{
			if(navItems == null)
			{
				return;
			}

			foreach(NavItem ni in navItems)
			{
				// Snapped layout uses 80 by 70 and full layout uses 100 by 100; entries built
				// after this call keep their initial size.
				ni.Width = snapped ? 80 : 100;
				ni.Height = snapped ? 70 : 100;
			}
		}
	}
}
