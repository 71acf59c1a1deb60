/*
 * A note on a cow that raises PropertyChanged from every setter, so bound views follow its
 * changes. DeleteCommand does not remove the note itself. It publishes a NoteDeletedMessage
 * through the messenger taken from the container and leaves the deletion to whoever handles that
 * message. CompareTo orders notes newest first.
 */
using System;
using MvvmCross.ViewModels;
using System.Drawing;
using GALSAZA.Core.Helpers;
using MvvmCross.Plugin.Messenger;
using GALSAZA.Core.Messages;
using System.Windows.Input;
using GALSAZA.Core.Infra.MvvmFramwork;
using System.Globalization;

namespace GALSAZA.Core.Models
{
    public class CowNote : MvxNotifyPropertyChanged, IComparable<CowNote>
    {
        private int _id;
        private DateTime _date;
        private string _text;
        private int _cowId;

        private bool _isDeleteMode;
        private Color _backgroundColor;

        private BaseCommand _deleteCommand;

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                RaisePropertyChanged(() => Id);
            }
        }

        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
                RaisePropertyChanged(() => Date);
                // ShortDate, DroidShortDate and DroidYear have no fields of their own and are
                // computed from _date. They are notified here so that bindings on them refresh
                // whenever Date changes.
                RaisePropertyChanged(() => ShortDate);
                RaisePropertyChanged(() => DroidShortDate);
                RaisePropertyChanged(() => DroidYear);
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                RaisePropertyChanged(() => Text);
            }
        }

        public int CowId
        {
            get
            {
                return _cowId;
            }
            set
            {
                _cowId = value;
                RaisePropertyChanged(() => CowId);
            }
        }

        public bool IsDeleteMode
        {
            get
            {
                return _isDeleteMode;
            }
            set
            {
                _isDeleteMode = value;
                RaisePropertyChanged(() => IsDeleteMode);
            }
        }
        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
                RaisePropertyChanged(() => BackgroundColor);
            }
        }

        public string ShortDate
        {
            get
            {
                // Uses the current culture's abbreviated month name and an unpadded day. Under an
                // English culture, 5 March gives "Mar 5".
                var monthName = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(_date.Month);
                return $"{monthName} {_date.Day}";
            }
        }

        public string DroidShortDate
        {
            get
            {
                // Also follows the current culture, but pads the day to two digits. Under an
                // English culture, 5 March gives "Mar 05".
                return _date.ToString("MMM dd");
            }
        }

        public string DroidYear
        {
            get
            {
                return _date.ToString("yyyy");
            }
        }

        public ICommand DeleteCommand
        {
            // The command is created on first access and the same instance is returned afterwards.
            get { return _deleteCommand ?? (_deleteCommand = new BaseCommand(ExecuteDeleteCommand)); }
        }

        private void ExecuteDeleteCommand()
        {   
            // The messenger is resolved on every execution. The note passes itself as both
            // arguments of the message.
            var messenger = IocHelper.Resolve<IMvxMessenger>();
            messenger.Publish(new NoteDeletedMessage(this, this));
        }

        public int CompareTo(CowNote other)
        {
            // Negating the date comparison puts later dates first, so a note from the 10th sorts
            // before one from the 1st. A null other throws when other.Date is read.
            return Date.CompareTo(other.Date) * -1;
        }
    }
}
