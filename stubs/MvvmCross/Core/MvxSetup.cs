// Stand-in for MvvmCross.Core.MvxSetup: creates the IoC container, the core services and plugins, then the app.
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        public IMvxApplication App { get; private set; }

        public virtual void Initialize()
        {
            Mvx.IoCProvider = new MvxIoCContainer();
            Mvx.IoCProvider.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            Mvx.IoCProvider.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(Mvx.IoCProvider.Resolve<IMvxViewModelLoader>()));
            LoadPlugins();
            var presenter = CreateViewPresenter();
            if (presenter != null)
                Mvx.IoCProvider.RegisterSingleton(presenter);
            InitializeFirstChance();
            App = CreateApp();
            Mvx.IoCProvider.RegisterSingleton(App);
            App.Initialize();
            InitializeLastChance();
        }

        protected virtual void LoadPlugins()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }

        protected virtual IMvxViewPresenter CreateViewPresenter() => null;

        protected virtual void InitializeFirstChance() { }

        protected virtual void InitializeLastChance() { }

        protected abstract IMvxApplication CreateApp();
    }

    public class MvxSetup<TApplication> : MvxSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => new TApplication();
    }
}
