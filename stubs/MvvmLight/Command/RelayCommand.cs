// Stand-in for GalaSoft.MvvmLight.Command.RelayCommand / RelayCommand<T> (MvvmLight).
using System;

namespace GalaSoft.MvvmLight.Command
{
    public class RelayCommand
    {
        readonly Action execute;

        public RelayCommand(Action execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public virtual void Execute(object parameter)
        {
            execute();
        }
    }

    public class RelayCommand<T>
    {
        readonly Action<T> execute;

        public RelayCommand(Action<T> execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public virtual void Execute(object parameter)
        {
            T value = parameter == null ? default : (T)parameter;
            execute(value);
        }
    }
}
