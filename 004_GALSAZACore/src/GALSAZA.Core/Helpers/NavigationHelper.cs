using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace GALSAZA.Core.Helpers
{
    public static class NavigationHelper
    {
        public static Task NavigateToView<TViewModel>() where TViewModel : IMvxViewModel
        {
            return IocHelper.Resolve<IMvxNavigationService>().Navigate<TViewModel>();
        }

        public static Task NavigateToView<TViewModel, TParameter>(TParameter parameter) where TViewModel : IMvxViewModel<TParameter>
        {
            return IocHelper.Resolve<IMvxNavigationService>().Navigate<TViewModel, TParameter>(parameter);
        }

        public static Task<bool> CloseViewModel(IMvxViewModel viewModel)
        {
            return IocHelper.Resolve<IMvxNavigationService>().Close(viewModel);
        }
    }
}
