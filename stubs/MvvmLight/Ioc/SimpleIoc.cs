// Stand-in for GalaSoft.MvvmLight.Ioc.SimpleIoc (MvvmLight): registers types and builds singletons through their preferred constructor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalaSoft.MvvmLight.Ioc
{
    public class SimpleIoc
    {
        static readonly object creationLock = new object();
        static SimpleIoc defaultInstance;

        public static SimpleIoc Default
        {
            get
            {
                lock (creationLock)
                {
                    return defaultInstance ??= new SimpleIoc();
                }
            }
        }

        readonly Dictionary<Type, Type> implementations = new Dictionary<Type, Type>();
        readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        readonly object syncLock = new object();

        public void Register<TClass>() where TClass : class => Register<TClass, TClass>();

        public void Register<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
        {
            lock (syncLock)
            {
                implementations[typeof(TInterface)] = typeof(TClass);
            }
        }

        public TService GetInstance<TService>() => (TService)GetInstance(typeof(TService));

        public object GetInstance(Type serviceType)
        {
            lock (syncLock)
            {
                if (instances.TryGetValue(serviceType, out object existing))
                {
                    return existing;
                }
                object instance;
                if (implementations.TryGetValue(serviceType, out Type implementation))
                {
                    instance = build(implementation);
                }
                else
                {
                    throw new ActivationException("Type not found in cache: " + serviceType.FullName);
                }
                instances[serviceType] = instance;
                return instance;
            }
        }

        object build(Type type)
        {
            ConstructorInfo[] constructors = type.GetConstructors();
            ConstructorInfo constructor = constructors.Length == 1 ? constructors[0]
                : constructors.FirstOrDefault(c => c.GetCustomAttribute<PreferredConstructorAttribute>() != null)
                  ?? throw new ActivationException("Cannot register: Multiple constructors found in " + type.Name + " but none marked with PreferredConstructor.");
            object[] args = constructor.GetParameters().Select(p => GetInstance(p.ParameterType)).ToArray();
            return constructor.Invoke(args);
        }
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class PreferredConstructorAttribute : Attribute
    {
    }
}
