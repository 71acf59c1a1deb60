// Stand-in for MvvmCross.Platforms.Android.Binding.BindingContext: BindingInflate builds a layout and binds every
// view's local:MvxBind clauses to the owner's DataContext.
using Android.App;
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public static class MvxAndroidBindingContextHelpers
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            var context = owner is Context c ? c : owner is global::Android.Support.V4.App.Fragment f ? (Context)f.Activity : owner is View v ? v.Context : Application.Context;
            return BindingInflate(context, owner.BindingContext, resourceId, viewGroup);
        }

        public static View BindingInflate(Context context, IMvxBindingContext bindingContext, int resourceId, ViewGroup viewGroup)
        {
            var view = AndroidHost.LayoutLoader.Inflate(context, resourceId, (created, attributes) =>
            {
                var bind = attributes["MvxBind"];
                if (string.IsNullOrWhiteSpace(bind))
                    return;
                foreach (var clause in bind.Split(';'))
                    if (!string.IsNullOrWhiteSpace(clause))
                        bindingContext.RegisterBinding(created, MvxBinding.Parse(created, clause));
            });
            viewGroup?.AddView(view);
            return view;
        }
    }
}
