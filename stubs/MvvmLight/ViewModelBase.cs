// Stand-in for GalaSoft.MvvmLight.ViewModelBase (MvvmLight): property change notification.
using System.ComponentModel;

namespace GalaSoft.MvvmLight
{
    public abstract class ViewModelBase : INotifyPropertyChanged, INotifyPropertyChanging
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        public bool IsInDesignMode => IsInDesignModeStatic;
        public static bool IsInDesignModeStatic => false;

        protected virtual void RaisePropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void RaisePropertyChanging(string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        public virtual void Cleanup()
        {
            Messaging.Messenger.Default.Unregister(this);
        }
    }
}
