// Stand-in for MvvmCross.Converters.IMvxValueConverterRegistry: value converters by name (the class name without
// "ValueConverter"/"Converter"), filled by the setup from the app's assemblies, plus the Visibility plugin's two.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Android.Views;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
    }

    public class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        private static readonly ConcurrentDictionary<string, IMvxValueConverter> Converters = new ConcurrentDictionary<string, IMvxValueConverter>();

        public static MvxValueConverterRegistry Instance { get; } = new MvxValueConverterRegistry();

        static MvxValueConverterRegistry()
        {
            Converters["Visibility"] = new MvvmCross.Plugin.Visibility.MvxVisibilityValueConverter();
            Converters["InvertedVisibility"] = new MvvmCross.Plugin.Visibility.MvxInvertedVisibilityValueConverter();
        }

        public void AddOrOverwrite(string name, IMvxValueConverter converter) => Converters[name] = converter;

        public void Fill(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => typeof(IMvxValueConverter).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
            {
                var name = type.Name.EndsWith("ValueConverter") ? type.Name.Substring(0, type.Name.Length - 14)
                    : type.Name.EndsWith("Converter") ? type.Name.Substring(0, type.Name.Length - 9) : type.Name;
                AddOrOverwrite(name, (IMvxValueConverter)Activator.CreateInstance(type));
            }
        }

        public static IMvxValueConverter Find(string name) =>
            Converters.TryGetValue(name, out var converter) ? converter : throw new InvalidOperationException($"No value converter named {name}");
    }
}

namespace MvvmCross.Plugin.Visibility
{
    using MvvmCross.Converters;

    public class MvxVisibilityValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            IsTrue(value) ? ViewStates.Visible : ViewStates.Gone;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        protected static bool IsTrue(object value) => value is bool b ? b : value is string s ? s.Length > 0 : value is int i ? i != 0 : value != null;
    }

    public class MvxInvertedVisibilityValueConverter : MvxVisibilityValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            IsTrue(value) ? ViewStates.Gone : ViewStates.Visible;
    }
}
