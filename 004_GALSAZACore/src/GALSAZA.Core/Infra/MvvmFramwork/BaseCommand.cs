using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GALSAZA.Core.Helpers;

namespace GALSAZA.Core.Infra.MvvmFramwork
{
    public class BaseCommand : ICommand
    {
        private readonly Action _execute;

        public BaseCommand(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute();

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class BaseCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public BaseCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => Execute(parameter is T value ? value : default(T));

        public void Execute(T parameter) => _execute(parameter);

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class BaseCommandAsync : ICommand
    {
        private readonly Func<Task> _execute;

        public BaseCommandAsync(Func<Task> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public async void Execute(object parameter)
        {
            try
            {
                await ExecuteAsync();
            }
            catch (Exception ex)
            {
                ex.BreakOnException();
            }
        }

        public Task ExecuteAsync() => _execute();

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class BaseCommandAsync<T> : ICommand
    {
        private readonly Func<T, Task> _execute;

        public BaseCommandAsync(Func<T, Task> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public async void Execute(object parameter)
        {
            try
            {
                await ExecuteAsync(parameter is T value ? value : default(T));
            }
            catch (Exception ex)
            {
                ex.BreakOnException();
            }
        }

        public Task ExecuteAsync(T parameter) => _execute(parameter);

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
