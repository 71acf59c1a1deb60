// Stand-in for MvvmCross's Android view presenter (MvxAndroidViewPresenter / MvxAppCompatViewPresenter) and
// MvxFragmentPresentationAttribute: a view model is shown by its view ("LoginViewModel" → "LoginView") found in the
// app's view assemblies — an activity is started with the request, a fragment goes to ShowFragment. Runs on the UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxFragmentPresentationAttribute : Attribute
    {
        public Type ViewModelType { get; set; }
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        private readonly List<Assembly> _androidViewAssemblies;

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            _androidViewAssemblies = androidViewAssemblies.ToList();
        }

        public Task<bool> Show(MvxViewModelRequest request) => OnUiThread(() =>
        {
            var view = ViewFor(request.ViewModelType);
            if (typeof(global::Android.Support.V4.App.Fragment).IsAssignableFrom(view))
                return ShowFragment(view, view.GetCustomAttributes<MvxFragmentPresentationAttribute>().FirstOrDefault(), request);
            return ShowActivity(view, request);
        });

        protected virtual Task<bool> ShowActivity(Type view, MvxViewModelRequest request)
        {
            var intent = MvxAndroidViewModels.Stash(new Intent(Application.Context, view), request);
            Application.Context.StartActivity(intent);
            return Task.FromResult(true);
        }

        protected virtual Task<bool> ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            throw new InvalidOperationException($"No host for the fragment {view.Name}");
        }

        public Task<bool> Close(IMvxViewModel viewModel) => OnUiThread(() =>
        {
            var activity = AndroidHost.Host.Activities.LastOrDefault(a => (a as IMvxAndroidView)?.ViewModel == viewModel);
            activity?.Finish();
            return Task.FromResult(activity != null);
        });

        private Type ViewFor(Type viewModelType)
        {
            var name = viewModelType.Name.EndsWith("Model") ? viewModelType.Name.Substring(0, viewModelType.Name.Length - 5) : viewModelType.Name;
            return _androidViewAssemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && !t.IsAbstract)
                ?? throw new InvalidOperationException($"No view for {viewModelType.Name}");
        }

        private static async Task<bool> OnUiThread(Func<Task<bool>> action)
        {
            var ui = AndroidHost.Host.Ui;
            if (ui == null || ui.IsCurrent)
                return await action();
            var done = new TaskCompletionSource<Task<bool>>(TaskCreationOptions.RunContinuationsAsynchronously);
            ui.Post(() =>
            {
                try { done.SetResult(action()); }
                catch (Exception e) { done.SetException(e); }
            });
            return await await done.Task;
        }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxAppCompatViewPresenter : MvvmCross.Platforms.Android.Presenters.MvxAndroidViewPresenter
    {
        public MvxAppCompatViewPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }
    }
}
