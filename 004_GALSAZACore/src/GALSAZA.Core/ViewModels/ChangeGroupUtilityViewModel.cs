/*
 * Moves the cow chosen through the inherited CowUtilityViewModel into a group picked from a
 * searchable list. SetGroupsAsync loads the groups into both the bound Groups collection and the
 * GroupsArray copy. The search command rebuilds Groups from that copy, and the selection command
 * sets SelectedGroup and announces it. StartSetGroupTagAsync sends the cow's Id with the selected
 * group and publishes GroupUpdatedMessage only on success.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Plugin.WebBrowser;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Services;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Helpers;

namespace GALSAZA.Core.ViewModels
{
    public class ChangeGroupUtilityViewModel : CowUtilityViewModel
    {
        private Group _selectedGroup;
        /// <summary>
        /// Unfiltered copy of the last load, so searches can narrow and restore Groups; it stays
        /// null until a load returns data.
        /// </summary>
        private Group[] _groupsArray;

        public BaseCommand<Group> GroupSelectedCommand { get; set; }

        private ObservableCollection<Group> _groups;
        private BaseCommand<string> _searchGroupsByTextCommand;

        public ICommand SearchGroupsByTextCommand
        {
            // The command is created lazily and reused; its handler filters groups.
            get { return _searchGroupsByTextCommand ?? (_searchGroupsByTextCommand = new BaseCommand<string>(ExecuteSearchTagsByText)); }
        }

        public ChangeGroupUtilityViewModel()
        {
            GroupSelectedCommand = new BaseCommand<Group>(OnGroupSelected);
        }

        public ObservableCollection<Group> Groups
        {
            get { return _groups; }

            set
            {
                _groups = value;
                RaisePropertyChanged(() => Groups);
            }
        }

        public Group[] GroupsArray
        {
            get { return _groupsArray; }
        }

        public Group SelectedGroup
        {
            get
            {
                return _selectedGroup;
            }

            set
            {
                _selectedGroup = value;
                RaisePropertyChanged(() => SelectedGroup);
            }
        }

        public string Title
        {
            get { return LocalSettings.GetTranslation("ChangeGroupTitle"); }
        }

        public string ItemsNotFoundText
        {
            get { return LocalizationFactory.GetInstance().GroupsNotFoundText; }
        }

        public async Task StartSetGroupTagAsync()
        {
            // Throws a NullReferenceException if no group has been selected, and uses the current
            // local time as the change time.
            var retVal = await CowCardWebAccessManager.GetInstance().SetGroupAsync(SelectedCow.Id, _selectedGroup.GroupId, DateTime.Now);
            _isSetUtilityFailed = retVal.IsError;
            // ErrorMessage is translated even when the call succeeds.
            _errorMessage = LocalSettings.GetTranslation(retVal.ErrorCode);

            if(!_isSetUtilityFailed)
            {
                var mess = IocHelper.Resolve<IMvxMessenger>();
                mess.Publish(new GroupUpdatedMessage(this, _selectedGroup));
            }
        }

        public async Task SetGroupsAsync()
        {
            var retVal = await CowCardWebAccessManager.GetInstance().GetGroupsAsync();
            if (retVal != null && retVal.Data != null)
            {
                // Unlike the tag and cow lists, the visible list is filled right after loading, so
                // every group shows before any search.
                Groups = new ObservableCollection<Group>(retVal.Data);
                _groupsArray = new Group[Groups.Count];
                for(int i = 0; i < Groups.Count; i++)
                {
                    _groupsArray[i] = Groups[i];
                }

                await RaisePropertyChanged(() => GroupsArray);
            }
        }

        private void OnGroupSelected(Group group)
        {
            SelectedGroup = group;

            var mess = IocHelper.Resolve<IMvxMessenger>();
            // Only the sender is sent, so receivers read SelectedGroup themselves.
            mess.Publish(new ItemSelectedMessage(this));
        }

        private void ExecuteSearchTagsByText(string text)
        {
            // Before any load, a search yields an empty list.
            if (GroupsArray == null)
            {
                Groups = new ObservableCollection<Group>();
                return;
            }
            if (!string.IsNullOrWhiteSpace(text))
            {
                Groups = new ObservableCollection<Group>();
                foreach (var item in GroupsArray)
                {
                    // The text is lower-cased before matching; Find decides what counts as a hit.
                    if (item.Find(text.ToLowerInvariant()))
                        Groups.Add(item);
                }
            }
            else
            {
                // Blank text restores the full list from GroupsArray.
                Groups = new ObservableCollection<Group>(GroupsArray);
            }
        }
    }
}
