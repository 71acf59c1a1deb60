// Stand-in for MvvmCross's Android view ↔ view model plumbing: the view model of a started activity is the one its
// presenter request carries, or (for the launcher) the view model named after the view ("SplashView" → "SplashViewModel").
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Android.Content;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public static class MvxAndroidViewModels
    {
        public const string ExtrasKey = "MvxLaunchData";

        private static readonly ConcurrentDictionary<int, MvxViewModelRequest> Requests = new ConcurrentDictionary<int, MvxViewModelRequest>();
        private static int _next;

        public static Intent Stash(Intent intent, MvxViewModelRequest request)
        {
            var id = Interlocked.Increment(ref _next);
            Requests[id] = request;
            return intent.PutExtra(ExtrasKey, id);
        }

        public static IMvxViewModel Load(object view, Intent intent)
        {
            var id = intent?.GetIntExtra(ExtrasKey, 0) ?? 0;
            if (id != 0 && Requests.TryRemove(id, out var request))
            {
                if (request is MvxViewModelInstanceRequest instance && instance.ViewModelInstance != null)
                    return instance.ViewModelInstance;
                return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
            }
            var name = view.GetType().Name + "Model";
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(t => t.Name == name && typeof(IMvxViewModel).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null)
                return null;
            var viewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(type), null);
            viewModel.InitializeTask = viewModel.Initialize();
            return viewModel;
        }
    }
}
