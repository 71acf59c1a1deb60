using GalaSoft.MvvmLight;
using SpendingTracker.Services;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// An entry of the navigation bar.
    /// </summary>
    public class NavItem : ViewModelBase
    {
        public string Name { get; set; }

        public string Icon { get; set; }

        public PageName PageName { get; set; }

        public string Tooltip { get; set; }

        public string AccKey { get; set; }

        bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                {
                    return;
                }
                isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }
}
