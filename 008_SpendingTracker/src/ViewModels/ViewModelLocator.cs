using GalaSoft.MvvmLight.Ioc;
using SpendingTracker.Services;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// Registers the services and the shared view models with SimpleIoc.
    /// </summary>
    public class ViewModelLocator
    {
        public static ViewModelLocator Instance { get; } = new ViewModelLocator();

        static ViewModelLocator()
        {
            SimpleIoc.Default.Register<IAppService, AppService>();
            SimpleIoc.Default.Register<IAlertService, AlertService>();
            SimpleIoc.Default.Register<INavigationService, NavigationService>();

            SimpleIoc.Default.Register<TimePeriodsViewModel>();
            SimpleIoc.Default.Register<CategoriesViewModel>();
            SimpleIoc.Default.Register<HubViewModel>();
            SimpleIoc.Default.Register<TransactionsViewModel>();
            SimpleIoc.Default.Register<ProfilesViewModel>();
            SimpleIoc.Default.Register<ReportsViewModel>();
            SimpleIoc.Default.Register<HelpViewModel>();
            SimpleIoc.Default.Register<NavViewModel>();
            SimpleIoc.Default.Register<UIViewModel>();
        }

        private ViewModelLocator()
        {
        }

        public static IAppService AppService
        {
            get { return SimpleIoc.Default.GetInstance<IAppService>(); }
        }

        public static IAlertService AlertService
        {
            get { return SimpleIoc.Default.GetInstance<IAlertService>(); }
        }

        public static INavigationService NavService
        {
            get { return SimpleIoc.Default.GetInstance<INavigationService>(); }
        }
    }
}
