/*
 * Extends MvvmLight's ViewModelBase with navigation and window-size hooks whose base versions do
 * nothing, so subclasses override only what they need. HasProUpgrade always returns true.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using SpendingTracker.Services;
using SpendingTracker.Managers;
using SpendingTracker.Models;
using GalaSoft.MvvmLight.Command;

namespace SpendingTracker.ViewModels
{
	public abstract class MyViewModelBase : ViewModelBase
	{
		public bool HasProUpgrade
		{
			get { return true; }
		}

		public virtual void OnNavigatedTo()
		{

		}

		public virtual void OnNavigatedFrom()
		{

		}

		public virtual void windowSizeChanged(bool snapped)
		{

		}
	}
}
