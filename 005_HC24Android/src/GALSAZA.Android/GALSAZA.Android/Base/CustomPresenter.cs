/*
 * Lets other screens take over how certain view models are shown as fragments. A host registered
 * for a view-model type gets the first chance to show each request for that type. The standard
 * AppCompat fragment presentation runs when no host is registered or the host's Show returns
 * false.
 */
using GALSAZA.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace HC24Android
{
    public interface ICustomPresenter
    {
        void Register(Type viewModelType, IFragmentHost host);
    }

    public class CustomPresenter : MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatViewPresenter, ICustomPresenter
    {
        private Dictionary<Type, IFragmentHost> _dictionary = new Dictionary<Type, IFragmentHost>();

        public CustomPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }

        protected override System.Threading.Tasks.Task<bool> ShowFragment(Type view, MvvmCross.Platforms.Android.Presenters.Attributes.MvxFragmentPresentationAttribute attribute, MvvmCross.ViewModels.MvxViewModelRequest request)
        {
            if (_dictionary.TryGetValue(request.ViewModelType, out var host) && host.Show(request))
                return System.Threading.Tasks.Task.FromResult(true);
            return base.ShowFragment(view, attribute, request);
        }

        /// <summary>
        /// Indexer assignment, so registering the same type again replaces the earlier host instead
        /// of throwing.
        /// </summary>
        public void Register(Type viewModelType, IFragmentHost host) => _dictionary[viewModelType] = host;
    }
}
