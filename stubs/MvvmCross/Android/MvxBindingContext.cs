// Stand-in for MvvmCross.Binding.BindingContext (Android half): a view's binding context — its DataContext (the view
// model) and the bindings that follow it.
using System;
using System.Collections.Generic;
using MvvmCross.Platforms.Android.Binding;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }

    public interface IMvxBindingContext : IMvxDataConsumer
    {
        void RegisterBinding(object target, IDisposable binding);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<IDisposable> _bindings = new List<IDisposable>();
        private object _dataContext;

        public object DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                List<IDisposable> bindings;
                lock (_bindings) bindings = new List<IDisposable>(_bindings);
                foreach (var binding in bindings)
                    (binding as MvxBinding)?.SetSource(value);
            }
        }

        public void RegisterBinding(object target, IDisposable binding)
        {
            lock (_bindings) _bindings.Add(binding);
            (binding as MvxBinding)?.SetSource(_dataContext);
        }

        public void ClearAllBindings()
        {
            lock (_bindings)
            {
                foreach (var binding in _bindings)
                    binding.Dispose();
                _bindings.Clear();
            }
        }
    }
}
