/*
 * Records an "AI" event for the selected cow through the web access manager, dated a chosen number
 * of days from EventDateTime, and stores the outcome in the inherited failure flag and error
 * message.
 */
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using System;
using System.Threading.Tasks;

namespace GALSAZA.Core.ViewModels 
{
    public class AIUtilityViewModel : CowUtilityViewModel
    {
        private DateTime _eventDateTime;

        public AIUtilityViewModel()
        {
            EventDateTime = DateTime.Now;
        }

        public string Title => LocalSettings.GetTranslation("AITitle");
        public string Name => LocalSettings.GetTranslation("AI");

        public DateTime EventDateTime
        { 
            get { return _eventDateTime; } 
            set { _eventDateTime = value; RaisePropertyChanged(() => EventDateTime);}
        }

        public string EventDateTimeAsString => _eventDateTime.ToString("MMM dd, yyyy");

        public async Task StartSetAITask(int dateIndex)
        {
            await StartSetAIAsync(dateIndex);
        }
        private async Task StartSetAIAsync(int dateIndex)
        {
            // The date sent is EventDateTime shifted by dateIndex days, so dateIndex -2 gives two
            // days earlier.
            var result = await CowCardWebAccessManager.GetInstance().SetAIAsync(SelectedCow.Id,  _eventDateTime.AddDays(dateIndex));

            _isSetUtilityFailed = result.IsError;
            // The message is translated from ErrorCode whether or not the call failed.
            _errorMessage = LocalSettings.GetTranslation(result.ErrorCode);
        }
    }
}
