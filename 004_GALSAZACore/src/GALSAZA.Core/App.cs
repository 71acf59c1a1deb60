/*
 * Registers the app's services with the MvvmCross container and picks the first screen. Initialize
 * registers creatable types whose names end in Manager (as their own type), Service or Settings
 * (as their interfaces) as lazy singletons. It then registers the web-access managers and two
 * factories explicitly, and finally installs AppStart.
 */
using GALSAZA.Core;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Managers;
using GALSAZA.Core.Services;
using GALSAZA.Core.Services.Web_Access;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModel;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using System.Threading.Tasks;

namespace GALSAZA.Core
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            // Lazy singletons are built on the first Resolve, not here, so registration order does
            // not matter for them.
            CreatableTypes().EndingWith("Manager").AsTypes().RegisterAsLazySingleton();
            CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton();
            CreatableTypes().EndingWith("Settings").AsInterfaces().RegisterAsLazySingleton();

            IocHelper.RegisterSingleton<IAuthWebAccessManager>(() => new AuthWebAccessManager());
            IocHelper.RegisterSingleton<ICowCardWebAccessManager>(() => new CowCardWebAccessManager());
            IocHelper.RegisterSingleton<IMilkWebAccressManager>(() => new MilkWebAccressManager());
            IocHelper.RegisterSingleton<IGroupCardWebAccessManager>(() => new GroupCardWebAccessManager());
            IocHelper.RegisterSingleton<IKPIsAndReportsWebAccessManager>(() => new KPIsAndReportsWebAccessManager());

            IocHelper.RegisterSingleton<ILocalizationFactory>(() => new LocalizationFactory());
            IocHelper.RegisterSingleton<IIntroFactory>(() => new IntroFactory());

            RegisterCustomAppStart<AppStart>();
        }
    }

    public class AppStart : MvxAppStart
    {
        public AppStart(IMvxApplication application, MvvmCross.Navigation.IMvxNavigationService navigationService)
            : base(application, navigationService)
        {
        }

        protected override Task NavigateToFirstViewModel(object hint = null)
        {
            // A stored user name counts as a saved login. Null or empty sends the user to the
            // login screen, and LoginViewModel stores UserName only after a successful sign-in.
            if(!string.IsNullOrEmpty(LocalSettings.UserName))
            {
                return NavigationService.Navigate<SplashViewModel>();
            }
            return NavigationService.Navigate<LoginViewModel>();
        }
    }
}
