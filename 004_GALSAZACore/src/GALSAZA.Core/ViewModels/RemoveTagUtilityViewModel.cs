/*
 * Removes the tag from the cow chosen through the inherited CowUtilityViewModel.
 * StartSetRemoveTagTask sends the cow's Id and keeps the outcome in the inherited failure flag and
 * translated error text. Each display string passes an English text alongside its translation key.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Services;

namespace GALSAZA.Core.ViewModels
{
    public class RemoveTagUtilityViewModel : CowUtilityViewModel
    {
        public string Title
        {
            get { return LocalSettings.GetTranslation("RemoveTagTitle", "Remove Tag"); }
        }

        public string Name
        {
            get { return LocalSettings.GetTranslation("RemoveTag", "Remove Tag"); }
        }

        public string AreYouSure
        {
            get { return LocalSettings.GetTranslation("AreYouSure", "Are you Sure?"); }
        }

        public async Task StartSetRemoveTagTask()
        {
            await StartSetRemoveTagAsync();
        }

        private async Task StartSetRemoveTagAsync()
        {
            // Sends only the cow's Id, which comes from Initialize or a selection from the cow
            // list.
            var retVal = await CowCardWebAccessManager.GetInstance().SetRemoveTagAsync(SelectedCow.Id);
            _isSetUtilityFailed = retVal.IsError;
            _errorMessage = LocalSettings.GetTranslation(retVal.ErrorCode);
        }
    }
}
