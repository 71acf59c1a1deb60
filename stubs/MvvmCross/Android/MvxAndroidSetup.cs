// Stand-in for MvvmCross.Platforms.Android.Core.MvxAndroidSetup (and the AppCompat one): the core setup plus the
// Android view presenter, the web-browser plugin and the value converters of the app's assemblies.
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Converters;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Plugin.WebBrowser;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly };

        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => new[] { GetType().Assembly };

        protected override IMvxViewPresenter CreateViewPresenter() => CreateViewPresenterCore();

        protected virtual IMvxAndroidViewPresenter CreateViewPresenterCore() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        protected override void LoadPlugins()
        {
            base.LoadPlugins();
            Mvx.IoCProvider.RegisterSingleton<IMvxWebBrowserTask>(new MvvmCross.Plugin.WebBrowser.Platforms.Android.MvxWebBrowserTask());
        }

        protected override void InitializeLastChance()
        {
            foreach (var assembly in ValueConverterAssemblies)
                MvxValueConverterRegistry.Instance.Fill(assembly);
            FillValueConverters(MvxValueConverterRegistry.Instance);
            base.InitializeLastChance();
        }

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
        }
    }

    public class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => new TApplication();
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxAppCompatSetup<TApplication> : MvvmCross.Platforms.Android.Core.MvxAndroidSetup<TApplication> where TApplication : class, IMvxApplication, new()
    {
    }
}

namespace MvvmCross.Plugin.WebBrowser.Platforms.Android
{
    // The web-browser plugin on Android: an ACTION_VIEW intent for the URL (the Device shows it as sent outside the app).
    public class MvxWebBrowserTask : IMvxWebBrowserTask
    {
        public void ShowWebPage(string url)
        {
            var intent = new global::Android.Content.Intent(global::Android.Content.Intent.ActionView, global::Android.Net.Uri.Parse(url));
            global::Android.App.Application.Context.StartActivity(intent);
        }
    }
}
