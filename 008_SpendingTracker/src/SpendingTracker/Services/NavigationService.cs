/*
 * Navigation is done by broadcasting a NavigateToSignal on the MvvmLight default messenger for a
 * listener to act on. Both NavigateTo overloads send only the page name, and GoBack does nothing.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Messaging;

namespace SpendingTracker.Services
{
	public class NavigationService : INavigationService
	{
		public virtual void GoBack()
		{
		}

		public virtual void NavigateTo(PageName pageName)
		{
			Messenger.Default.Send<Messages.NavigateToSignal>(new Messages.NavigateToSignal(pageName));
		}

		public virtual void NavigateTo(PageName pageName, object parameter)
		{
			Messenger.Default.Send<Messages.NavigateToSignal>(new Messages.NavigateToSignal(pageName));
		}

		Type getPageType(PageName pageName)
		{
			// Builds a type name from the enum name under SpendingTracker.Views; Type.GetType
			// returns null if no such type exists.
			return Type.GetType("SpendingTracker.Views." + pageName);
		}
	}
}
