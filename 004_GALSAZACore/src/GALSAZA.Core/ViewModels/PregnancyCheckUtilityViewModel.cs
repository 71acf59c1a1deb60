/*
 * Records a pregnancy check result for the cow chosen through the inherited CowUtilityViewModel.
 * The event date starts at the moment of construction. StartSetPregnancyCheckTask sends the result
 * with that date shifted by a day offset, then keeps the outcome in the inherited failure flag and
 * error text.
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
    public class PregnancyCheckUtilityViewModel : CowUtilityViewModel
    {
        private DateTime _eventDateTime;

        public string Title
        {
            get { return LocalSettings.GetTranslation("PregnancyCheckTitle"); }
        }

        public string Name
        {
            get { return LocalSettings.GetTranslation("PregnancyCheck"); }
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

        public bool IsPregnant { get; set; }

        public string EventDateTimeAsString
        {
            // Formatted as a short month name, day and year in the current culture.
            get { return _eventDateTime.ToString("MMM dd, yyyy"); }
        }

        public PregnancyCheckUtilityViewModel()
        {
            EventDateTime = DateTime.Now;
        }

        public async Task StartSetPregnancyCheckTask(bool isPossitivePregnancyCheck, int dateIndex)
        {
            await StartSetPregnancyCheckAsync(isPossitivePregnancyCheck, dateIndex);
        }

        private async Task StartSetPregnancyCheckAsync(bool isPossitivePregnancyCheck, int dateIndex)
        {
            // A positive or negative result comes from the parameter; AddDays leaves
            // _eventDateTime unchanged, so a dateIndex of -2 sends two days before EventDateTime.
            var retVal = await CowCardWebAccessManager.GetInstance().SetPregnancyCheckAsync(SelectedCow.Id, isPossitivePregnancyCheck, _eventDateTime.AddDays(dateIndex));
            _isSetUtilityFailed = retVal.IsError;
            // Translated from ErrorCode whether or not the call failed.
            _errorMessage = LocalSettings.GetTranslation(retVal.ErrorCode);
        }
    }
}
