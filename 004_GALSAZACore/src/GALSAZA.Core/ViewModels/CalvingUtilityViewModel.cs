/*
 * Records a calving event for the cow chosen through the inherited CowUtilityViewModel. The event
 * date starts at the moment of construction. StartSetCalvingTask sends that date shifted by a day
 * offset, then leaves the outcome in the inherited failure flag and error text.
 */
using System;
using System.Threading.Tasks;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Services;

using MvvmCross.Plugin.WebBrowser;

namespace GALSAZA.Core.ViewModels
{
    public class CalvingUtilityViewModel : CowUtilityViewModel
    {
        private DateTime _eventDateTime;

        public string Title
        {
            get { return LocalSettings.GetTranslation("CalvingTitle"); }
        }

        public string Name
        {
            get { return LocalSettings.GetTranslation("Calving"); }
        }

        public DateTime EventDateTime
        {
            get { return _eventDateTime; }

            set
            {
                _eventDateTime = value;
                RaisePropertyChanged(() => EventDateTime);
            }
        }

        public string EventDateTimeAsString
        {
            // The month abbreviation follows the current culture.
            get { return _eventDateTime.ToString("MMM dd, yyyy"); }
        }

        public CalvingUtilityViewModel()
        {
            EventDateTime = DateTime.Now;
        }

        public async Task StartSetCalvingTask(int dateIndex)
        {
            await StartSetCalvingAsync(dateIndex);
        }

        private async Task StartSetCalvingAsync(int dateIndex)
        {
            // AddDays returns a new value, so _eventDateTime stays unchanged; a dateIndex of -1
            // sends the day before EventDateTime at the same time of day.
            var retVal = await CowCardWebAccessManager.GetInstance().SetCalvingAsync(SelectedCow.Id, _eventDateTime.AddDays(dateIndex));
            _isSetUtilityFailed = retVal.IsError;
            // This is set on success too, from the result's ErrorCode.
            _errorMessage = LocalSettings.GetTranslation(retVal.ErrorCode);
        }
    }
}
