using System.IO;
using Android.App;
using GALSAZA.Core;
using GALSAZA.Core.Settings;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters;

namespace HC24Android
{
    /// <summary>
    /// MvvmCross setup: the core App, the persistent settings, the custom presenter (fragments shown by HomeView),
    /// the messenger and web-browser plugins and the converters.
    /// </summary>
    public class Setup : MvxAppCompatSetup<App>
    {
        protected override void InitializeFirstChance()
        {
            PersistentSettings.FilePath = Path.Combine(Application.Context.FilesDir.AbsolutePath, "settings.json");
            Mvx.IoCProvider.RegisterSingleton<ISettings>(new PersistentSettings());
            base.InitializeFirstChance();
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenterCore()
        {
            var presenter = new CustomPresenter(AndroidViewAssemblies);
            Mvx.IoCProvider.RegisterSingleton<ICustomPresenter>(presenter);
            return presenter;
        }

        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);
            registry.AddOrOverwrite("DateToShortDate", new DateToShortDateValueConverter());
        }
    }
}
