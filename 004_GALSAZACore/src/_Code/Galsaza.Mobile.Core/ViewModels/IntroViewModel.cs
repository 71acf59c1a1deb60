/*
 * Shows the intro pages from the registered `IIntroFactory` as a bindable collection, and closing
 * navigates to `HomeViewModel`. When the factory returns no pages, the constructor starts that
 * close flow at once, so no intro is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using MvvmCross.Logging;

namespace GALSAZA.Core.ViewModels
{
    public class IntroViewModel : BaseViewModel
    {
        private ObservableCollection<IntroPageViewModel> _items;

        public ObservableCollection<IntroPageViewModel> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public IntroViewModel()
        {
            List<IntroPageViewModel> pages = IocHelper.Resolve<Services.IIntroFactory>().GetIntroPages();

            if (pages.Count == 0)
            {
                // A constructor cannot await, so the close task is started without waiting for it.
                // The fetched pages are not stored in this case.
                _ = OnClose().ConfigureAwait(true);
            }
            else
            {
                Items = new ObservableCollection<IntroPageViewModel>(pages);
            }
        }

        private void ShowItemPageChanged(IntroPageViewModel toPage)
        {
            System.Console.WriteLine(nameof(IntroViewModel), "Page changed to {0}", toPage.Description);
        }

        /// <summary>
        /// Each read of this property, and of the two commands below, builds a new command
        /// instance.
        /// </summary>
        public ICommand ItemPageChangedCommand => new BaseCommand<IntroPageViewModel>(ShowItemPageChanged);

        private void ShowPageChanged(int toPage)
        {
            System.Console.WriteLine(nameof(IntroViewModel), "Page changed to {0}", toPage);
        }

        public ICommand PageChangedCommand => new BaseCommand<int>(ShowPageChanged);

        public ICommand CloseCommand => new BaseCommandAsync(OnClose);

        /// <summary>
        /// Navigates to Home before closing this view model, so the intro is removed only after
        /// Home has been requested.
        /// </summary>
        private async Task OnClose()
        {
            await NavigationHelper.NavigateToView<ViewModel.HomeViewModel>();
            await NavigationHelper.CloseViewModel(this);
        }
    }
}
