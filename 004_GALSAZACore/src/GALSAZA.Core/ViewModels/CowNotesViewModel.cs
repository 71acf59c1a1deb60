/*
 * Shows a cow's notes as a list with alternating row colors and opens the add-note screen. It also
 * toggles a delete mode that is pushed onto each note and announced on the messenger. Deleting a
 * note calls the server first, then removes the note locally and recolors the remaining rows.
 */
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GALSAZA.Core.ViewModels 
{
    public class CowNotesViewModel : BaseViewModel
    {
        private bool _isDeleteMode;
        private ObservableCollection<CowNote> _cowNotes;
        private BaseCommand _changeDeleteModeCommand;

        public CowNotesViewModel()
        {
            // The command receives the cow's id and number as its parameter and passes them on as
            // CowArgs when navigating to the add-note screen.
            AddNoteCommand = new BaseCommandAsync<Models.Reports.AddNoteNavigationParameters>(OnAddNote);
        }

        public BaseCommandAsync<Models.Reports.AddNoteNavigationParameters> AddNoteCommand { get; set; }
        public ICommand ChangeDeleteModeCommand => _changeDeleteModeCommand ?? (_changeDeleteModeCommand = new BaseCommand(ExecuteChangeDeleteModeCommand));

        public ObservableCollection<CowNote> CowNotes
        {
            get => _cowNotes;
            set
            {
                _cowNotes = value;
                RaisePropertyChanged(() => CowNotes);
                RaisePropertyChanged(() => HasCowNotes);

                // Coloring runs whenever a new list is assigned, so a newly set list is striped at
                // once.
                ColorRows();
            }
        }
        public bool HasCowNotes => CowNotes != null && CowNotes.Count > 0;

        public string Title => LocalSettings.GetTranslation("CowCard", "Cow Card");
        public string AddNoteText => LocalSettings.GetTranslation("AddNote", "Add cow note");
        public string DeleteText => _isDeleteMode ? LocalSettings.GetTranslation("Cancel", "Cancel") : LocalSettings.GetTranslation("Delete", "Delete");
        public bool IsDeleteMode
        {
            get => _isDeleteMode;
            set
            {
                _isDeleteMode = value; 
                RaisePropertyChanged(() => IsDeleteMode); 
                RaisePropertyChanged(() => DeleteText);

                // The message is published before the notes are updated. A null list is replaced
                // by an empty one, so the loop then does nothing.
                IocHelper.Resolve<IMvxMessenger>().Publish(new DeleteModeChangedMessage(this));

                foreach (var noteItem in _cowNotes ?? new ObservableCollection<CowNote>())
                {
                    noteItem.IsDeleteMode = IsDeleteMode;
                }
            }
        }

        /// <summary>
        /// The note is removed locally only once the server call has completed, and HasCowNotes is
        /// raised again because the list may now be empty.
        /// </summary>
        public async Task StartDeleteNoteTask(CowNote currentNote)
        {
            await StartDeleteNoteAsync(currentNote);
            AfterDeleteNote(currentNote);
        }
        
        private async Task StartDeleteNoteAsync(CowNote currentNote)
        {
            await CowCardWebAccessManager.GetInstance().DeleteNoteAsync(currentNote.Id);
        }
        private void AfterDeleteNote(CowNote currentNote)
        {
            CowNotes.Remove(currentNote);
            RaisePropertyChanged(() => HasCowNotes);

            ColorRows();
        }

        private async Task OnAddNote(Models.Reports.AddNoteNavigationParameters parameters)
        {
            await NavigationHelper.NavigateToView<AddNoteUtilityViewModel, CowArgs>(new CowArgs { CowId = parameters.Id, CowNumber = parameters.CowNumber, ViewModelType = this.GetType().Name});
        }

        private void ExecuteChangeDeleteModeCommand()
        {
            IsDeleteMode = !IsDeleteMode;
        }

        private void ColorRows()
        {
            if (_cowNotes != null)
            {
                if (HasCowNotes)
                {
                    for (int index = 0; index < _cowNotes.Count; index++)
                    {
                        // Even indexes get white and odd ones light grey. After deleting the note
                        // at index 1, the note that was at index 2 moves to index 1 and must turn
                        // grey, which is why rows are recolored after each removal.
                        _cowNotes[index].BackgroundColor = index % 2 == 0 ? System.Drawing.Color.FromArgb(255, 255, 255) : System.Drawing.Color.FromArgb(234, 234, 234);
                    }
                }
            }
        }
    }
}
