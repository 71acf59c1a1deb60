// Stand-in for MvvmCross's Android binding engine: one binding of a view property ("Text", "Checked", "Visibility",
// "Click", "ItemsSource", ... or any property by name) to a view-model path, with an optional value converter.
// Source changes (on any object along the path) reach the view on the UI thread; text boxes and switches write back (two-way).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding
{
    public class MvxBinding : IDisposable
    {
        private readonly object _target;
        private object _source;
        private bool _updatingTarget;
        private ICommand _command;
        private readonly Dictionary<object, string> _listened = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);

        public MvxBinding(object target, string targetProperty, string sourcePath, IMvxValueConverter converter = null, object converterParameter = null)
        {
            _target = target;
            TargetProperty = targetProperty;
            SourcePath = sourcePath == "." ? string.Empty : sourcePath ?? string.Empty;
            Converter = converter;
            ConverterParameter = converterParameter;
            switch (target)
            {
                case EditText editText when targetProperty == "Text":
                    editText.TextChanged += (s, e) => WriteBack(editText.Text);
                    break;
                case CompoundButton button when targetProperty == "Checked":
                    button.CheckedChange += (s, e) => WriteBack(e.IsChecked);
                    break;
                case View view when targetProperty == "Click":
                    view.Click += (s, e) => Execute();
                    break;
                case View view when targetProperty == "LongClick":
                    view.LongClick += (s, e) => Execute();
                    break;
            }
        }

        public string TargetProperty { get; }
        public string SourcePath { get; }
        public IMvxValueConverter Converter { get; }
        public object ConverterParameter { get; }

        // "Text UserNameValue, Converter=Name, ConverterParameter=x" (one clause of local:MvxBind).
        public static MvxBinding Parse(object target, string clause)
        {
            var parts = clause.Trim().Split(',').Select(p => p.Trim()).ToArray();
            var head = parts[0].Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            IMvxValueConverter converter = null;
            object parameter = null;
            foreach (var option in parts.Skip(1))
            {
                var pair = option.Split(new[] { '=' }, 2);
                if (pair[0].Trim() == "Converter")
                    converter = MvxValueConverterRegistry.Find(pair[1].Trim());
                else if (pair[0].Trim() == "ConverterParameter")
                    parameter = pair[1].Trim().Trim('\'');
            }
            return new MvxBinding(target, head[0], head.Length > 1 ? head[1].Trim() : ".", converter, parameter);
        }

        public void SetSource(object source)
        {
            _source = source;
            if (source != null)
                UpdateTarget();
            else
                ReadSource(); // lets go of the old path
        }

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string name;
            lock (_listened)
                _listened.TryGetValue(sender, out name);
            if (name != null && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name))
                UpdateTarget();
        }

        // Reads the path and, as MvvmCross does, listens to each object along it for the name read from it.
        private object ReadSource()
        {
            object value = _source;
            try
            {
                lock (_listened)
                {
                    foreach (var listened in _listened.Keys)
                        ((INotifyPropertyChanged)listened).PropertyChanged -= OnSourcePropertyChanged;
                    _listened.Clear();
                    foreach (var name in SourcePath.Split('.'))
                    {
                        if (value is INotifyPropertyChanged notifying && _listened.TryAdd(value, name))
                            notifying.PropertyChanged += OnSourcePropertyChanged;
                        value = name.Length == 0 ? value : value?.GetType().GetProperty(name)?.GetValue(value);
                    }
                }
            }
            catch (System.Reflection.TargetInvocationException)
            {
                // A getter that cannot answer yet (its data is not loaded): the view shows nothing, as MvvmCross does.
                return null;
            }
            return value;
        }

        private void UpdateTarget()
        {
            var source = _source;
            if (source == null)
                return;
            var value = ReadSource();
            if (Converter != null)
                value = Converter.Convert(value, typeof(object), ConverterParameter, CultureInfo.CurrentUICulture);
            var ui = AndroidHost.Host.Ui;
            if (ui == null || ui.IsCurrent)
                SetTarget(value);
            else
                ui.Post(() => { if (_source == source) SetTarget(value); });
        }

        private void SetTarget(object value)
        {
            _updatingTarget = true;
            try
            {
                switch (TargetProperty)
                {
                    case "Text" when _target is TextView textView:
                        textView.Text = value?.ToString() ?? string.Empty;
                        break;
                    case "Checked" when _target is CompoundButton button:
                        button.Checked = value is bool b && b;
                        break;
                    case "Visibility" when _target is View view:
                        view.Visibility = value is ViewStates state ? state : value is bool visible && visible ? ViewStates.Visible : ViewStates.Gone;
                        break;
                    case "Visible" when _target is View view:
                        view.Visibility = value is bool shown && shown ? ViewStates.Visible : ViewStates.Gone;
                        break;
                    case "Hidden" when _target is View view:
                        view.Visibility = value is bool hidden && hidden ? ViewStates.Gone : ViewStates.Visible;
                        break;
                    case "Enabled" when _target is View view:
                        view.Enabled = value is bool enabled && enabled;
                        break;
                    case "Click":
                    case "LongClick":
                        _command = value as ICommand;
                        break;
                    case "ItemsSource" when _target is MvxListView list:
                        list.ItemsSource = value as IEnumerable;
                        break;
                    case "ItemClick" when _target is MvxListView list:
                        list.ItemClick = value as ICommand;
                        break;
                    default:
                        var property = _target.GetType().GetProperty(TargetProperty) ?? throw new InvalidOperationException($"{_target.GetType().Name} has no bindable property {TargetProperty}");
                        try
                        {
                            property.SetValue(_target, value);
                        }
                        catch (System.Reflection.TargetInvocationException e)
                        {
                            // MvvmCross logs a target's failure ("Problem seen during binding execution") and goes on.
                            System.Diagnostics.Trace.WriteLine($"MvxBind: problem seen during binding execution for {TargetProperty}: {e.InnerException}");
                        }
                        break;
                }
            }
            finally
            {
                _updatingTarget = false;
            }
        }

        private void WriteBack(object value)
        {
            if (_updatingTarget || _source == null)
                return;
            object owner = _source;
            var names = SourcePath.Split('.');
            foreach (var name in names.Take(names.Length - 1))
                owner = owner?.GetType().GetProperty(name)?.GetValue(owner);
            var property = owner?.GetType().GetProperty(names.Last());
            if (property == null || !property.CanWrite)
                return;
            if (Converter != null)
                value = Converter.ConvertBack(value, property.PropertyType, ConverterParameter, CultureInfo.CurrentUICulture);
            property.SetValue(owner, value);
        }

        private void Execute()
        {
            if (_command != null && _command.CanExecute(null))
                _command.Execute(null);
        }

        public void Dispose()
        {
            SetSource(null);
        }
    }
}
