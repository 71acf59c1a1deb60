/*
 * Lets the user type a note for the selected cow and send it to the server. The outcome is then
 * reported through the failure flag, a translated error message and an AddingNoteMessage published
 * on the messenger.
 */
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;

namespace GALSAZA.Core.ViewModels 
{
    public class AddNoteUtilityViewModel : CowUtilityViewModel 
    {
        private string _note;


        public string Note
        {
            get { return _note; }
            set { _note = value; RaisePropertyChanged(() => Note); RaisePropertyChanged(() => IsAddNoteEnabled);}
        }

        public string Title => LocalSettings.GetTranslation("AddNoteTitle");
        public string DoneText => LocalSettings.GetTranslation("Done", "Done");
        public string AddNoteHint => LocalSettings.GetTranslation("AddNoteHINT", "AddNoteHINT");
        public bool IsAddNoteEnabled => !string.IsNullOrEmpty(_note);

        public async Task AddNoteTask()
        {
            await AddNoteAsync();   
        }
        
        private async Task AddNoteAsync()
        {
            // The flag and message are stored before publishing, and the message goes out on
            // failure too, so subscribers can read the outcome from the sender. On success,
            // clearing Note also turns IsAddNoteEnabled off.
            var result = await CowCardWebAccessManager.GetInstance().AddNoteAsync(_note, SelectedCow.Id);

            _isSetUtilityFailed = result.IsError;
            _errorMessage = LocalSettings.GetTranslation(result.ErrorCode);

            if (!_isSetUtilityFailed)
            {
                Note = string.Empty;
            }

            IocHelper.Resolve<IMvxMessenger>().Publish(new AddingNoteMessage(this));
        }
    }
}
