/*
 * Lets the user pick an unassigned tag for the cow held by the inherited CowUtilityViewModel, then
 * sends that assignment to the web service. StartGetTagsTask loads the unassigned tags into
 * TagsArray. The search command filters that array into the bound Tags collection, and the
 * selection command sets SelectedTag and announces the choice. StartSetSCRTagTask needs
 * SelectedCow and SelectedTag to be set. It stores the outcome in the inherited failure flag and
 * error text, and publishes SCRTagUpdatedMessage only when the call succeeds.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Plugin.WebBrowser;

namespace GALSAZA.Core.ViewModels
{
    public class AssignTagUtilityViewModel : CowUtilityViewModel
    {
        private UnassignedTagReportRecord _selectedTag;
        /// <summary>
        /// Full list from the last load, which searches filter into Tags; it stays null until
        /// SetTagsAsync receives data.
        /// </summary>
        private UnassignedTagReportRecord[] _tagsArray;

        private ObservableCollection<UnassignedTagReportRecord> _tags;
        private BaseCommand<string> _searchTagsByTextCommand;

        public BaseCommand<UnassignedTagReportRecord> TagSelectedCommand { get; set; }

        public ICommand SearchTagsByTextCommand
        {
            // The command is created on first access and reused after that.
            get { return _searchTagsByTextCommand ?? (_searchTagsByTextCommand = new BaseCommand<string>(ExecuteSearchTagsByText)); }
        }

        public AssignTagUtilityViewModel()
        {
            TagSelectedCommand = new BaseCommand<UnassignedTagReportRecord>(OnTagSelected);
        }

        public ObservableCollection<UnassignedTagReportRecord> Tags
        {
            get { return _tags; }

            set
            {
                _tags = value;
                RaisePropertyChanged(() => Tags);
            }
        }

        public UnassignedTagReportRecord[] TagsArray
        {
            get { return _tagsArray; }
        }

        public string Title
        {
            get { return LocalSettings.GetTranslation("AssignTagTitle"); }
        }

        public UnassignedTagReportRecord SelectedTag
        {
            get
            {
                return _selectedTag;
            }

            set
            {
                _selectedTag = value;
                RaisePropertyChanged(() => SelectedTag);
            }
        }

        public async Task StartGetTagsTask()
        {
            await SetTagsAsync();
        }

        public async Task StartSetSCRTagTask()
        {
            await StartSetSCRTagAsync();
        }

        private async Task StartSetSCRTagAsync()
        {
            // Throws a NullReferenceException if no tag has been selected; the assignment is
            // stamped with the device's current local time.
            var retVal = await CowCardWebAccessManager.GetInstance().SetSCRTagAsync(SelectedCow.Id, _selectedTag.ScrTagNumber, DateTime.Now);
            _isSetUtilityFailed = retVal.IsError;
            if (!_isSetUtilityFailed)
            {
                var mess = IocHelper.Resolve<IMvxMessenger>();
                mess.Publish(new SCRTagUpdatedMessage(this, SelectedTag));
            }
            // This also runs on success, so ErrorMessage always holds the translation of whatever
            // ErrorCode the result carries.
            _errorMessage = LocalSettings.GetTranslation(retVal.ErrorCode);
        }

        private void OnTagSelected(UnassignedTagReportRecord tag)
        {
            SelectedTag = tag;

            var mess = IocHelper.Resolve<IMvxMessenger>();
            // The message carries only the sender, so listeners read SelectedTag from it.
            mess.Publish(new ItemSelectedMessage(this));
        }

        private void ExecuteSearchTagsByText(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                // A fresh collection replaces the previous results before matching records are
                // added to it.
                Tags = new ObservableCollection<UnassignedTagReportRecord>();
                foreach (var item in TagsArray ?? Array.Empty<UnassignedTagReportRecord>())
                {
                    if (item.Find(text.ToLowerInvariant()))
                        Tags.Add(item);
                }

                // If nothing matches but the text parses as a whole number, a record holding just
                // that number is offered. Typing 12345 with no match lists one tag 12345 that can
                // still be selected, while 7a fails to parse and leaves the list empty.
                if (Tags.Count == 0)
                {
                    if (Int64.TryParse(text, out var iTag))
                    {
                        Tags.Add(new UnassignedTagReportRecord
                        {
                            ScrTagNumber = iTag
                        });
                    }
                }
            }
            else
            {
                // Blank text clears the results instead of showing every tag.
                Tags = new ObservableCollection<UnassignedTagReportRecord>();
            }
        }

        private async Task SetTagsAsync()
        {
            var retValCows = await CowCardWebAccessManager.GetInstance().GetUnassignedTagNumbersAsync();
            if(retValCows != null && retValCows.Data != null)
            {
                // Tags is emptied on each load, so the list fills only once a search runs.
                Tags = new ObservableCollection<UnassignedTagReportRecord>();
                // Copies Data.Result into a plain array; nothing is stored if the result or its
                // Data is null.
                _tagsArray = new UnassignedTagReportRecord[retValCows.Data.Result.Count];
                for(int i = 0; i < retValCows.Data.Result.Count; i++)
                {
                    _tagsArray[i] = retValCows.Data.Result[i];
                }

                await RaisePropertyChanged(() => TagsArray);
            }
        }
    }
}
