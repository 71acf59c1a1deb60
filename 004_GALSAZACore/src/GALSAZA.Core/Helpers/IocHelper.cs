using System;
using MvvmCross;

namespace GALSAZA.Core.Helpers
{
    public static class IocHelper
    {
        public static T Resolve<T>() where T : class
        {
            if (Mvx.IoCProvider.CanResolve<T>() || typeof(T).IsInterface || typeof(T).IsAbstract)
                return Mvx.IoCProvider.Resolve<T>();
            return Mvx.IoCProvider.IoCConstruct<T>();
        }

        public static T GetSingleton<T>() where T : class
        {
            T singleton;
            return Mvx.IoCProvider.TryResolve(out singleton) ? singleton : null;
        }

        public static void RegisterSingleton<T>(Func<T> constructor) where T : class
        {
            Mvx.IoCProvider.RegisterSingleton(constructor);
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<TInterface, TType>();
        }
    }
}
