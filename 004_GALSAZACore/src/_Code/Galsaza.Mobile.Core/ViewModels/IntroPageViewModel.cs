/*
 * A bindable intro page that holds its description text and background, raising a property change
 * whenever either is set.
 */
using MvvmCross.ViewModels;

namespace GALSAZA.Core.ViewModels
{
    public class IntroPageViewModel : MvxNotifyPropertyChanged
    {
        private string _description;
        private string _background;

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public string Background
        {
            get => _background;
            set
            {
                _background = value;
                RaisePropertyChanged(() => Background);
            }
        }
    }
}
