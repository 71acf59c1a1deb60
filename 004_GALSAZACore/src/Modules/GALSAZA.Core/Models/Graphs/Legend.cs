/*
 * Bindable legend entry with a fixed title. Its color, icon visibility and value text each raise a
 * change notification when set, so bound views update.
 */
using Newtonsoft.Json;
using MvvmCross.ViewModels;
using GALSAZA.Core.Models.Enums;

namespace GALSAZA.Core.Models.Graphs
{
    public class Legend : MvxNotifyPropertyChanged
    {
        ColorsEnum _color;
        bool _isIconShow;
        string _value;
       
        /// <summary>
        /// Title is a plain auto-property that raises no notification, so changing it after binding
        /// does not refresh the view.
        /// </summary>
        public string Title { get; set; }
        public ColorsEnum Color
        {
            get => _color;
            set
            {
                _color = value;
                RaisePropertyChanged(() => Color);
            }
        }

        public bool IsIconShow
        {
            get => _isIconShow;
            set
            {
                _isIconShow = value;
                RaisePropertyChanged(() => IsIconShow);
            }
        }

        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                // Notifies on every assignment, even when the value is unchanged.
                RaisePropertyChanged(() => Value);

            }
        }
    }
}
