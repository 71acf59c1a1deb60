// Stand-in for MvvmCross.Binding.BindingContext's fluent bindings: CreateBindingSet<TView, TViewModel>().Bind(target)
// .For(v => v.Property).To(vm => vm.Path), then Apply().
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding;

namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget self)
            where TOwningTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>(self);
        }
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<IMvxApplicable> _descriptions = new List<IMvxApplicable>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(_owner, target);
            _descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            foreach (var description in _descriptions)
                description.Apply();
        }
    }

    public interface IMvxApplicable
    {
        void Apply();
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxApplicable where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly TTarget _target;
        private string _targetProperty;
        private string _sourcePath = ".";

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            _targetProperty = Path(targetProperty.Body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            _sourcePath = Path(sourceProperty.Body);
            return this;
        }

        public void Apply()
        {
            var property = _targetProperty ?? (_target is CompoundButton ? "Checked" : _target is TextView ? "Text" : "Click");
            _owner.BindingContext.RegisterBinding(_target, new MvxBinding(_target, property, _sourcePath, null, null));
        }

        private static string Path(Expression body)
        {
            if (body is UnaryExpression unary)
                body = unary.Operand;
            var names = new List<string>();
            while (body is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                body = member.Expression;
            }
            return names.Count == 0 ? "." : string.Join(".", names);
        }
    }
}
