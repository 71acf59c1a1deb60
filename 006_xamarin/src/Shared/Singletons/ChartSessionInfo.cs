/*
 * Holds one session's list of chart variables: items downloaded through the FTP base class
 * (Result, or CachedResult from an earlier load) and user-created items that are saved in the
 * active profile as a serialized string. FlatList is the combined view, downloaded or cached items
 * followed by UserItems, and the UI can reorder it. Active flags live on the items themselves;
 * UpdateActiveList collects them and passes the list to one registered callback, and MaxChartCount
 * caps how many may be active. Each edit runs CheckName and CheckVarDB, then SaveProfileCharts,
 * then raises a state-changed notification.
 */
using System;
using System.Collections.Generic;
using QuavaRel.DiagnosticApp.Core.Extenstions;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.Core.Services.Ftp;
using System.Globalization;

namespace QuavaRel.DiagnosticApp.Core.Singletons
{
    public class ChartSessionInfo : FtpSessionInfo<FtpChartData>
    {
        private static string _alias;

        /// <summary>
        /// Static, so every instance shares it; each constructor overwrites it with the current
        /// MaxChartsOnPage.
        /// </summary>
        public static int MaxChartCount;

        /// <summary>
        /// Built by UpdateActiveList and null until then; SetActive and the position overload of
        /// SetOppositeActiveState read its Count, so it must be built first, for example through
        /// SetActiveCallback.
        /// </summary>
        private List<VarDbItem> _activeList;

        /// <summary>
        /// Only one callback is held; setting a new one replaces the old one.
        /// </summary>
        private IUpdateActiveCharts _activeCallback;

        /// <summary>
        /// Gets or sets the user items.
        /// </summary>
        /// <value>The user items.</value>
        public List<VarDbItem> UserItems;

        /// <summary>
        /// CommonSingleton.Init must already have run, because both the base call and the body read
        /// CommonInterface.
        /// </summary>
        public ChartSessionInfo()
            : base(new ChartSpecificFtpService(), CommonSingleton.Instance.CommonInterface.Translate("ControllerChannelList").FirstToLower())
        {
            MaxChartCount = CommonSingleton.Instance.CommonInterface.MaxChartsOnPage;
            UserItems = new List<VarDbItem>();
            FlatList = new List<VarDbItem>();
        }

        /// <summary>
        /// Gets the current result.
        /// </summary>
        /// <value>The current result.</value>
        public FtpChartData CurrentResult
        {
            get
            {
                // When the download matches the cache, the cached object is returned with TheSame
                // set, so Active flags set on the cached items stay in effect.
                if (Result != null && Result.TheSame)
                {
                    CachedResult.TheSame = true;
                    return CachedResult;
                }
                // An error hides both results, including any cached one.
                if (ErrorMessage != null)
                {
                    return null;
                }

                // With no error, fresh data wins; otherwise the cache is used, and it may itself
                // be null.
                return Result ?? CachedResult;
            }
        }

        public override void GetData(Profile profile, CultureInfo cultureInfo)
        {
            // A repeat request does not reload; it only raises the state-changed notification
            // again with justFinishedLoading false.
            if (GetDataWasRequested)
            {
                ListStateChanged(false);
                return;
            }
            // Items saved in the profile are added to UserItems before the base load starts; a
            // parse failure is swallowed and leaves UserItems as it was.
            if (!string.IsNullOrEmpty(profile.VardbCachedList))
            {
                FtpChartData userData = null;
                try
                {
                    userData = FtpFileParser.ParseVardbItems(profile.VardbCachedList, true);
                }
                catch (Exception)
                {

                }

                if (userData != null && userData.Items != null)
                foreach (var item in userData.Items)
                {
                    UserItems.Add(item);
                }
            }

            base.GetData(profile, cultureInfo);
        }

        public override void CachedResultLoaded()
        {
            base.CachedResultLoaded();
            // Once the cache is available, FlatList is rebuilt from the cached items plus the user
            // items.
            UpdateFlatList(true);
        }

        /// <summary>
        /// Disables all.
        /// </summary>
        public void DisableAll()
        {
            // Clears Active on whichever items CurrentResult picks and on all user items;
            // _activeList is not rebuilt here, so call ActiveStateChanged afterwards to refresh
            // the callback.
            if (CurrentResult != null)
            {
                foreach (var item in CurrentResult.Items)
                {
                    item.Active = false;
                }
            }
            if (UserItems != null)
            {
                foreach (var item in UserItems)
                {
                    item.Active = false;
                }
            }
        }

        /// <summary>
        /// Sets the active callback.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void SetActiveCallback(IUpdateActiveCharts callback)
        {
            _activeCallback = callback;
            // Sends the current active list to the new callback straight away, so it starts out in
            // step with the items.
            ActiveStateChanged();
        }

        /// <summary>
        /// Removes the active callback.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void RemoveActiveCallback(IUpdateActiveCharts callback)
        {
            // Clears the field only if the caller is the one registered, so an older caller
            // removing itself cannot drop a newer one.
            if (_activeCallback == callback)
            {
                _activeCallback = null;
            }
        }

        /// <summary>
        /// Actives the state changed.
        /// </summary>
        public void ActiveStateChanged()
        {
            // Copied to a local so the null check and the call use the same reference even if the
            // field changes in between.
            var active = _activeCallback;
            if (active != null)
            {
                UpdateActiveList();
                active.UpdateActive(_activeList);
            }
        }

        /// <summary>
        /// Update active list.
        /// </summary>
        public void UpdateActiveList()
        {
            _activeList = new List<VarDbItem>();
            // On iOS the list follows FlatList order, so reordering through MoveItem carries over;
            // on other platforms downloaded items come first, then user items.
            if (CommonSingleton.Instance.CommonInterface.IsIos)
            {
                foreach (var item in FlatList)
                {
                    if (item.Active)
                    {
                        _activeList.Add(item);
                    }
                }
                return;
            }
            var result = CurrentResult;
            if (result != null)
            {
                foreach (var item in result.Items)
                {
                    if (item.Active)
                    {
                        _activeList.Add(item);
                    }
                }
            }
            if (UserItems != null)
            {
                foreach (var item in UserItems)
                {
                    if (item.Active)
                    {
                        _activeList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        public string AddItem(String name, String vardbName)
        {
            // CheckVarDB runs only if the name passes, so one error at most is returned; an empty
            // name and an empty variable yield only the empty-title message.
            var error = CheckName(name, null);

            error = error ?? CheckVarDB(vardbName);

            var item = new VarDbItem
                {
                    Active = false,
                    Title = name,
                    VarDb = vardbName,
                    UserCreated = true
                };
            // On error nothing is stored, but the notification still fires; the method returns the
            // translated error, or null on success.
            if (error == null)
            {
                UserItems.Add(item);
                // Added to both lists, so the flat view shows the item without a rebuild.
                FlatList.Add(item);

                SaveProfileCharts();
            }
            ListStateChanged(false);

            return error;
        }

        public string CheckVarDB(string vardbName)
        {
            if (string.IsNullOrEmpty(vardbName))
            {
                return CommonSingleton.Instance.CommonInterface.Translate("VariableCanNotBeEmpty");
            }
            return null;
        }

        /// <summary>
        /// Edits the item.
        /// </summary>
        /// <param name="oldName">Old name.</param>
        /// <param name="newName">New name.</param>
        /// <param name="newVardb">New vardb.</param>
        public string EditItem(string oldName, string newName, string newVardb)
        {
            // oldName is passed so an item can keep its own title without matching itself as a
            // duplicate.
            var error = CheckName(newName, oldName);
            error = error ?? CheckVarDB(newVardb);

            if (error == null)
            {
                // FlatList holds these same objects, so renaming them here changes the flat view
                // too.
                for (int i = 0; i < UserItems.Count; ++i)
                {
                    if (UserItems[i].Title == oldName)
                    {
                        UserItems[i].Title = newName;
                        UserItems[i].VarDb = newVardb;
                    }
                }

                if (UserItems.Count > 0)
                {
                    SaveProfileCharts();
                }
            }
            ListStateChanged(false);
            return error;
        }

        /// <summary>
        /// Removes the item.
        /// </summary>
        /// <param name="title">Title.</param>
        public bool RemoveItem(string title)
        {
            // Removes the first user item with this title, notifies and saves; FlatList is not
            // changed here, unlike in the position overload.
            for (int j = 0; j < UserItems.Count; ++j)
            {
                if (UserItems[j].Title == title)
                {
                    UserItems.RemoveAt(j);
                    ListStateChanged(false);
                    SaveProfileCharts();                    
                    return true;
                }
            }
            return false;
        }

        public void RemoveItem(int flatPosition)
        {
            // The entry leaves FlatList before the UserCreated check, so an item that is not
            // user-created is already gone from the flat view when the exception is thrown.
            var varDb = FlatList[flatPosition];
            FlatList.RemoveAt(flatPosition);
            if (!varDb.UserCreated)
            {
                throw new Exception();
            }

            RemoveItem(varDb.Title);
        }

        /// <summary>
        /// Sets the active.
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="active">If set to <c>true</c> active.</param>
        public bool SetActive(int position, bool active)
        {
            // Returns true when the change is refused or nothing changed, and false when a flag
            // flipped; with MaxChartCount 4 and four items active, switching one on returns true.
            if (active && _activeList.Count >= MaxChartCount)
            {
                return true;
            }

            // Positions cover Result items first, then user items: with 10 result items, position
            // 12 maps to UserItems[2]. Result is read directly, so it must not be null.
            if (position < Result.Items.Count)
            {
                if (Result.Items[position].Active != active)
                {
                    Result.Items[position].Active = active;
                    return false;
                }
                return true;
            }
            position -= Result.Items.Count;
            if (position < UserItems.Count)
            {
                if (UserItems[position].Active != active)
                {
                    UserItems[position].Active = active;
                    return false;
                }
                return true;
            }
            return false;
        }

        public bool SetOppositeActiveState(VarDbItem selectedItem)
        {
            Console.WriteLine("!!!!!" +selectedItem.Title);
            // A null _activeList is allowed here; the limit applies only when an item is being
            // switched on.
            if (!selectedItem.Active && _activeList != null && _activeList.Count >= MaxChartCount)
            {
                return true;
            }
            selectedItem.Active = !selectedItem.Active;
            return false;
        }

        /// <summary>
        /// Sets the opposite active state.
        /// </summary>
        /// <returns><c>true</c>, if opposite active state was set, <c>false</c> otherwise.</returns>
        /// <param name="userCreated">If set to <c>true</c> user created.</param>
        /// <param name="position">Position.</param>
        public bool SetOppositeActiveState(bool userCreated, int position)
        {
            // The position indexes CurrentResult.Items or UserItems depending on userCreated; with
            // no current result nothing changes and false is returned.
            if (!userCreated)
            {
                var result = CurrentResult;
                if (result != null)
                {
                    if (!result.Items[position].Active && _activeList.Count >= MaxChartCount)
                    {
                        return true;
                    }
                    result.Items[position].Active = !result.Items[position].Active;
                }
            }
            else
            {
                if (!UserItems[position].Active && _activeList.Count >= MaxChartCount)
                {
                    return true;
                }
                UserItems[position].Active = !UserItems[position].Active;
            }

            return false;
        }

        public void MoveItem(int oldIndex, int newIndex)
        {
            // Reorders FlatList only; UserItems, the downloaded lists and the saved profile keep
            // their order.
            var varDb = FlatList[oldIndex];
            FlatList.RemoveAt(oldIndex);
            FlatList.Insert(newIndex, varDb);

            Console.WriteLine(oldIndex + "->" + newIndex);
        }

        /// <summary>
        /// Saves the profile charts.
        /// </summary>
        public void SaveProfileCharts()
        {
            // In non-profile mode nothing is saved.
            if (ProfileManager.Instance.NonProfileMode)
            {
                return;
            }

            // No point serializing the standard charts, and it's backwards compatible if they are included as well.
            var newList = new List<VarDbItem>();
            foreach (var item in UserItems)
            {
                if(item.UserCreated)
                {
                    newList.Add(item);
                }
            }

            // An empty list is stored as an empty string, which GetData's IsNullOrEmpty check then
            // skips instead of parsing.
            if (newList.Count > 0)
            {
                var cache = FtpFileParser.SerializeUserItems(newList);
                ProfileManager.Instance.ActiveProfile.VardbCachedList = cache;
                ProfileManager.Instance.UpdateProfile(ProfileManager.Instance.ActiveProfile);
            }
            else
            {
                ProfileManager.Instance.ActiveProfile.VardbCachedList = string.Empty;
                ProfileManager.Instance.UpdateProfile(ProfileManager.Instance.ActiveProfile);
            }
        }

        /// <summary>
        /// Checks the name.
        /// </summary>
        /// <returns>The error message, or <c>null</c> if the name is valid.</returns>
        /// <param name="newName">New name.</param>
        /// <param name="oldName">Old name.</param>
        public string CheckName(string newName, string oldName)
        {
            if (string.IsNullOrEmpty(newName))
            {
                return CommonSingleton.Instance.CommonInterface.Translate("TitleCanNotBeEmpty");
            }
          
            // Titles must be unique across the current result and the user items, compared exactly
            // and case-sensitively: renaming "A" to "A" passes, while renaming "B" to "A" fails if
            // "A" exists.
            if (CurrentResult != null)
            {
                foreach (var item in CurrentResult.Items)
                {
                    if (item.Title == newName && oldName != item.Title)
                    {
                        return CommonSingleton.Instance.CommonInterface.Translate("TitleAlreadyExist");
                    }
                }
            }
            foreach (var item in UserItems)
            {
                if (item.Title == newName && oldName != item.Title)
                {
                    return CommonSingleton.Instance.CommonInterface.Translate("TitleAlreadyExist");
                }
            }
            return null;
        }

        public void DisposeObjectiveC()
        {
            // Does nothing but call the base Close.
            Close();
        }

        #region Protected methods
        protected override void LoadingFinished()
        {
            base.LoadingFinished();
            // After a fresh download that differs from the cache, or after a failure, FlatList is
            // rebuilt from Result; with no Result it holds only user items. Identical data keeps
            // the list built from the cache.
            if ((Result != null && !Result.TheSame) || (Exception != null))
            {
                UpdateFlatList(false);
            }
            if (Result != null)
            {
                IsDownloadedDataEqualToCached = Result.TheSame;
            }

            // This is the only call that passes true for justFinishedLoading.
            ListStateChanged(true);
        }
        #endregion

        #region Private methods
        private void ListStateChanged(bool justFinishedLoding)
        {
            OnStateChanged(justFinishedLoding);
        }

        private void UpdateFlatList(bool cached)
        {
            // Cleared and refilled, so any order set through MoveItem is lost.
            FlatList.Clear();
            if (cached)
            {
                if (CachedResult != null)
                {
                    FlatList.AddRange(CachedResult.Items);
                }
            }
            else
            {
                if (Result != null)
                {
                    FlatList.AddRange(Result.Items);
                }
            }
            FlatList.AddRange(UserItems);
        }

        /// <summary>
        /// Holds the same item objects as the result lists and UserItems, so an Active change made
        /// through either view shows in both.
        /// </summary>
        public List<VarDbItem> FlatList { get; set; }
        public int LastActiveItem { get; set; }
        #endregion
    }
}
