/*
 * Keeps the app's profiles (accounts) in a lazily built cache of database rows keyed by Id. It
 * also tracks the active and default profile and a separate "All Accounts" profile object that is
 * created in memory. Reads go through ProfilesDictionary, which loads from STDatabase on first
 * use. refreshProfiles drops the cached profiles, active profile and default profile so the next
 * read reloads them. Add, update and remove calls write to the database, log to DropboxManager
 * when syncing, and keep StrategyManager's per-profile strategies in step. switchProfile stores
 * the chosen profile name as the "active_profile" option, which is how ActiveProfile is restored
 * after a refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Database;
using SpendingTracker.Messages;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using static SpendingTracker.Utilities.Utils;

namespace SpendingTracker.Managers
{
    public sealed class ProfileManager
    {
        /// <summary>
        /// Lazy creates the one instance on first access to Instance, and its default mode lets
        /// only one thread run the factory.
        /// </summary>
        private static readonly Lazy<ProfileManager> instance =
            new(() => new());

        public static ProfileManager Instance
        {
            get
            {
                return instance.Value;
            }
        }

        private IAppService? _appService;

        private Dictionary<int, Profile>? profilesDictionary;
        private Profile? activeProfile, defaultProfile, allAccountsProfile;

        private ProfileManager()
        {
        }

        private IAppService AppService
        {
            get
            {
                // The service is resolved from the IoC container on first use, not in the
                // constructor, so the singleton can exist before the service is registered.
                _appService ??= SimpleIoc.Default.GetInstance<IAppService>();
                return _appService;
            }
        }

        public Dictionary<int, Profile> ProfilesDictionary
        {
            get
            {
                // Loaded from the database on first read; the setter replaces the cache wholesale.
                profilesDictionary ??= getProfilesDictionary();
                return profilesDictionary;
            }
            set
            {
                profilesDictionary = value;
            }
        }

        public List<Profile> Profiles
        {
            get
            {
                // Builds a new list on every call, in the dictionary's enumeration order;
                // getProfileAtIndex and getActiveProfileIndex depend on that order staying the
                // same between calls.
                return ProfilesDictionary.Values.ToList();
            }
        }

        public Dictionary<int, ProfileViewModel> ProfilesViewModelDictionary
        {
            get
            {
                // Entries are added in name order but keyed by Id, so callers look up by Id rather
                // than relying on position.
                Dictionary<int, ProfileViewModel> dictionary = [];
                List<Profile> profiles = getSortedProfiles();
                foreach (Profile p in profiles)
                {
                    dictionary[p.Id] = new ProfileViewModel
                    {
                        Id = p.Id,
                        Name = p.Name,
                        Colour = p.Colour,
                        IsDefault = p.IsDefault
                    };
                }
                return dictionary;
            }
        }

        public Profile ActiveProfile
        {
            get
            {
                if (activeProfile != null)
                {
                    return activeProfile;
                }
                // "all_accounts" is honoured only while more than one profile exists; otherwise
                // the stored name is matched against profile names.
                string? profileName = (string?)AppService.getOptionValueForKey("active_profile", typeof(string));

                if (profileName == "all_accounts" && hasMultipleAccounts())
                {
                    activeProfile = AllAccountsProfile;
                }
                else
                {
                    foreach (Profile p in Profiles)
                    {
                        // There is no break, so if two profiles share the name, the last match
                        // wins.
                        if (p.Name == profileName)
                        {
                            activeProfile = p;
                        }
                    }
                    // If no name matches, including a missing option, the first profile in
                    // Profiles becomes active.
                    activeProfile ??= Profiles[0];
                }
                return activeProfile;
            }
            set
            {
                activeProfile = value;
            }
        }

        public Profile DefaultProfile
        {
            get
            {
                if (defaultProfile != null)
                {
                    return defaultProfile;
                }
                // As with the active profile, the last profile flagged IsDefault wins, and the
                // first profile is the fallback.
                foreach (Profile p in Profiles)
                {
                    if (p.IsDefault)
                    {
                        defaultProfile = p;
                    }
                }
                defaultProfile ??= Profiles[0];
                return defaultProfile;
            }
        }

        public Profile AllAccountsProfile
        {
            get
            {
                // Never saved by the code here and not reset by refreshProfiles, so the same
                // object is kept for the manager's lifetime; the IsAllAccounts checks compare
                // against it.
                allAccountsProfile ??= new Profile
                {
                    Name = "All Accounts"
                };
                return allAccountsProfile;
            }
        }

        public bool IsAllAccounts
        {
            get
            {
                return ActiveProfile == AllAccountsProfile;
            }
        }

        public void initialiseProfiles()
        {
            initialiseProfiles(null);
        }

        public void initialiseProfiles(DateTime? backupDate)
        {
            // Caches are cleared first so DefaultProfile and Profiles are re-read from the
            // database inside the transaction.
            refreshProfiles();
            STDatabase.RunInTransactionStatic(() =>
            {
                StrategyManager.Instance.refreshStrategy();
                Strategy s = StrategyManager.Instance.DefaultStrategy;
                // The default profile gets StrategyManager's default strategy if it has none; any
                // other profile with StrategyId 0 gets a new strategy of its own from addStrategy.
                if (DefaultProfile.getStrategy() == null)
                {
                    DefaultProfile.StrategyId = StrategyManager.Instance.DefaultStrategy.Id;
                    STDatabase.SaveItem(DefaultProfile);
                }
                foreach (Profile p in Profiles)
                {
                    if (p.StrategyId == 0)
                    {
                        StrategyManager.Instance.addStrategy(p);
                    }
                }
            });
        }

        public void refreshProfiles()
        {
            // allAccountsProfile is deliberately left alone, so a switch to All Accounts survives
            // a refresh by object identity.
            profilesDictionary = null;
            activeProfile = null;
            defaultProfile = null;
        }

        public bool isAllAccounts(Profile? profile)
        {
            return profile == AllAccountsProfile;
        }

        public bool isAllAccounts()
        {
            return ActiveProfile == AllAccountsProfile;
        }

        private Dictionary<int, Profile> getProfilesDictionary()
        {
            Dictionary<int, Profile> dictionary = [];
            // Sorted by name before insertion; Add throws if two rows share an Id.
            IOrderedEnumerable<Profile> profiles = STDatabase.GetItems<Profile>().OrderBy(p => p.Name);
            foreach (Profile p in profiles)
            {
                dictionary.Add(p.Id, p);
            }
            // An empty table is seeded with a default "Personal" profile, so a freshly loaded
            // cache is never empty. It is keyed by whatever Id it carries after SaveItem.
            if (dictionary.Count == 0)
            {
                Profile p = new()
                {
                    Name = "Personal",
                    IsDefault = true
                };
                STDatabase.SaveItem(p);
                dictionary.Add(p.Id, p);
            }
            return dictionary;
        }

        public List<Profile> getSortedProfiles()
        {
            return Profiles
                .OrderBy(o => o.Name)
                .ToList();
        }

        /// <summary>
        /// Returns true when every profile's strategy agrees on budget mode and date-range
        /// frequency, and those that carry over also agree on CarryIncreasesIncome. Example: A
        /// (budget mode, weekly) and B (budget mode, monthly) return false at B's frequency check.
        /// </summary>
        public bool allSameCarryOver()
        {
            if (!hasMultipleAccounts())
            {
                return true;
            }
            int? consistentMode = null;
            int? consistentIncomeMode = null;
            // Frequency.None acts as "not yet seen": if a profile's frequency parses to None, the
            // next profile's frequency becomes the baseline.
            DateUtils.Frequency? consistentFrequency = DateUtils.Frequency.None;

            foreach (Profile p in Profiles)
            {
                Strategy s = StrategyManager.Instance.getStrategy(p);
                int budgetCarryOverMode = s.BudgetMode ? 1 : 0;
                if (consistentMode == null)
                {
                    consistentMode = budgetCarryOverMode;
                }
                else if (budgetCarryOverMode != consistentMode)
                {
                    return false;
                }
                DateUtils.Frequency frequency = DateUtils.getDateRangeFrequencyFromString(s.DateRangeFrequency);
                if (consistentFrequency == DateUtils.Frequency.None)
                {
                    consistentFrequency = frequency;
                }
                else if (frequency != consistentFrequency)
                {
                    return false;
                }
                if (s.BudgetCarryOver)
                {
                    int budgetCarryOverIncomeMode = s.CarryIncreasesIncome ? 1 : 0;
                    if (consistentIncomeMode == null)
                    {
                        consistentIncomeMode = budgetCarryOverIncomeMode;
                    }
                    else if (budgetCarryOverIncomeMode != consistentIncomeMode)
                    {
                        return false;
                    }
                }
            }

            // The All Accounts strategy must also match the agreed mode and frequency, but its
            // carry-income setting is not compared.
            Strategy s2 = StrategyManager.Instance.getStrategy(AllAccountsProfile);
            int allAccountsCarryOverMode = s2.BudgetMode ? 1 : 0;
            if (consistentMode != null && allAccountsCarryOverMode != consistentMode)
            {
                return false;
            }
            if (consistentFrequency != DateUtils.Frequency.None && DateUtils.getDateRangeFrequencyFromString(s2.DateRangeFrequency) != consistentFrequency)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only stored profiles are checked, not the All Accounts strategy.
        /// </summary>
        public bool atLeastOneCarryOver()
        {
            foreach (Profile p in Profiles)
            {
                Strategy s = StrategyManager.Instance.getStrategy(p);
                if (s.BudgetCarryOver)
                {
                    return true;
                }
            }
            return false;
        }

        public bool hasProfile(int? profileId)
        {
            // Null or 0 counts as present because it stands for the default profile, which
            // getProfile maps to DefaultProfile.
            if (profileId == null || profileId == 0)
            {
                return true;
            }
            return ProfilesDictionary.ContainsKey(profileId.Value);
        }

        public Profile getProfile(int? profileId)
        {
            if (profileId == null || profileId == 0)
            {
                return DefaultProfile;
            }
            // An unknown Id throws KeyNotFoundException from the dictionary indexer.
            return ProfilesDictionary[profileId.Value];
        }

        public Profile? getProfile(string name)
        {
            // Returns the first profile with that name, or null if none has it.
            return Profiles.FirstOrDefault(c => c.Name == name);
        }

        public Profile getProfileAtIndex(int index)
        {
            return Profiles[index];
        }

        private Dictionary<string, object>? getOriginalKeys(Profile profile)
        {
            // New profiles have no stored row, so there are no previous keys to log.
            if (profile.IsNew)
            {
                return null;
            }
            Dictionary<string, object> prof = [];
            // Reads the stored row, so the log receives the name as it was before the pending
            // save.
            Profile p = STDatabase.GetItem<Profile>(profile.Id);
            prof["name"] = p.Name;
            return prof;
        }

        public Profile getPersisted(ProfileViewModel profileEditor)
        {
            // An editor Id not in the cache produces a new unsaved Profile marked IsNew, which
            // updateProfile then treats as an insert.
            if (!ProfilesDictionary.TryGetValue(profileEditor.Id, out Profile? value))
            {
                value = new Profile
                {
                    IsNew = true
                };
            }
            return value;
        }

        public void copyAttributesFrom(ProfileViewModel from, Profile to)
        {
            // IsDefault is not copied; an edit never changes which profile is the default.
            to.Name = from.Name;
            to.Colour = from.Colour;
            to.StartingBalance = from.StartingBalance;
            to.StartingDate = from.StartingDate;
        }

        public void updateProfile(ProfileViewModel profileEditor, Profile? profileRaw, bool syncOut)
        {
            Profile profile;
            // With syncOut, editor values are applied to the cached or new Profile. Without it,
            // profileRaw is saved as given and must be non-null.
            if (syncOut)
            {
                profile = getPersisted(profileEditor);
                copyAttributesFrom(profileEditor, profile);
            }
            else
            {
                profile = profileRaw!;
            }
            if (syncOut)
            {
                // Logged before SaveItem so getOriginalKeys still reads the old stored name, and
                // IsNew still selects insert versus update.
                DropboxManager.logProfile(profile, getOriginalKeys(profile), profile.IsNew ? DropboxManager.LogType.kLogInsert : DropboxManager.LogType.kLogUpdate);
            }
            STDatabase.SaveItem(profile);
            // New profiles join the cache and get a strategy only after saving, so they carry
            // their stored Id; IsNew is then cleared so later saves count as updates.
            if (profile.IsNew)
            {
                ProfilesDictionary.Add(profile.Id, profile);
                StrategyManager.Instance.addStrategy(profile);
                profile.IsNew = false;
            }
            else if (!syncOut && ProfilesDictionary.ContainsKey(profile.Id))
            {
                ProfilesDictionary[profile.Id] = profile;
            }
            AppService.flagDataChanged();
        }

        public void addProfile(ProfileViewModel profileEditor, Profile? profileRaw, bool sync)
        {
            // Insert versus update is decided inside updateProfile by IsNew.
            updateProfile(profileEditor, profileRaw, sync);
        }

        public void removeProfile(ProfileViewModel profileEditor, Profile? profileRaw, bool sync)
        {
            Profile profile = sync ? getPersisted(profileEditor) : profileRaw!;
            if (sync)
            {
                DropboxManager.logProfile(profile, null, DropboxManager.LogType.kLogDelete);
            }
            // Removed from the cache and the cached default is cleared before switching, so
            // DefaultProfile cannot return the removed profile.
            ProfilesDictionary.Remove(profile.Id);
            if (defaultProfile?.Id == profile.Id)
            {
                defaultProfile = null;
            }
            StrategyManager.Instance.removeStrategy(profile);
            // Falls back to the default profile when the removed one was active or a single
            // profile remains.
            if (isActiveProfile(profile) || Profiles.Count == 1)
            {
                switchProfile(DefaultProfile);
            }
            // Rows of the default profile are stored with a null ProfileId, matching
            // getProfileForWrite, so they are deleted with "is null".
            if (profile.IsDefault)
            {
                STDatabase.ExecuteSql("delete from [Transaction] where ProfileId is null", []);
                STDatabase.ExecuteSql("delete from [RecurringTransaction] where ProfileId is null", []);
            }
            else
            {
                STDatabase.ExecuteSql("delete from [Transaction] where ProfileId = ?", [profile.Id]);
                STDatabase.ExecuteSql("delete from [RecurringTransaction] where ProfileId = ?", [profile.Id]);
            }
            STDatabase.DeleteProfile(profile);
            AppService.flagDataChanged();
        }

        /// <summary>
        /// Same as removeProfile, except it leaves the cached default profile and [Transaction]
        /// rows untouched and deletes only recurring transactions.
        /// </summary>
        public void removeProfileAsync(ProfileViewModel profileEditor, Profile? profileRaw, bool sync)
        {
            Profile profile = sync ? getPersisted(profileEditor) : profileRaw!;
            if (sync)
            {
                DropboxManager.logProfile(profile, null, DropboxManager.LogType.kLogDelete);
            }
            ProfilesDictionary.Remove(profile.Id);
            StrategyManager.Instance.removeStrategy(profile);
            if (isActiveProfile(profile) || Profiles.Count == 1)
            {
                switchProfile(DefaultProfile);
            }
            if (profile.IsDefault)
            {
                STDatabase.ExecuteSql("delete from [RecurringTransaction] where ProfileId is null", []);
            }
            else
            {
                STDatabase.ExecuteSql("delete from [RecurringTransaction] where ProfileId = ?", [profile.Id]);
            }
            STDatabase.DeleteProfile(profile);
            AppService.flagDataChanged();
        }

        public void removeProfiles(List<ProfileViewModel> profileEditors, bool sync)
        {
            // All removals share one database transaction, and their delete logs are grouped
            // between startBatchAddLogs and endBatchAddLogs.
            STDatabase.RunInTransactionStatic(() =>
            {
                DropboxManager.Instance.startBatchAddLogs();
                foreach (ProfileViewModel p in profileEditors)
                {
                    removeProfile(p, null, sync);
                }
                DropboxManager.Instance.endBatchAddLogs();
            });
        }

        public int? getActiveProfileForRead()
        {
            // The default profile maps to a null ProfileId and every other profile to its Id; the
            // All Accounts profile is not IsDefault, so its own Id is returned. The read and write
            // variants return the same value.
            return ActiveProfile.IsDefault ? null : ActiveProfile.Id;
        }

        public int? getActiveProfileForWrite()
        {
            return ActiveProfile.IsDefault ? null : ActiveProfile.Id;
        }

        public int? getProfileForWrite(Profile profile)
        {
            return profile.IsDefault ? null : profile.Id;
        }

        public int? getProfileForRead(Profile profile)
        {
            return profile.IsDefault ? null : profile.Id;
        }

        public bool isActiveProfile(Profile profile)
        {
            return profile == ActiveProfile;
        }

        public int getActiveProfileIndex()
        {
            // Returns -1 when the active profile is not among the stored profiles, as with All
            // Accounts.
            return Profiles.IndexOf(ActiveProfile);
        }

        public bool switchProfile(Profile? profile)
        {
            // Returns false, doing nothing, when the target is already active; a null target never
            // matches, because ActiveProfile is never null.
            if (isActiveProfile(profile!))
            {
                return false;
            }

            // save last used time
            setOptionValueForKey(string.Format("{0}_last_used_date", ActiveProfile.Name), DateTime.Today.Ticks);

            // Null means All Accounts. The choice is saved as the "active_profile" option so
            // ActiveProfile restores it after refreshProfiles; the last-used date above is
            // recorded under the outgoing profile's name.
            if (profile != null)
            {
                AppService.setOptionValueForKey("active_profile", profile.Name);
                ActiveProfile = profile;
            }
            else
            {
                AppService.setOptionValueForKey("active_profile", "all_accounts");
                ActiveProfile = AllAccountsProfile;
            }
            StrategyManager.Instance.switchStrategy();
            // When the new strategy's frequency differs, only the time period is assigned.
            // Otherwise transactions are refreshed here, and the refresh signal is sent on the UI
            // thread.
            if (SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().TimePeriod != StrategyManager.Instance.DateRangeFrequency)
            {
                SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().TimePeriod = StrategyManager.Instance.DateRangeFrequency;
            }
            else
            {
                TransactionManager.Instance.refreshTransactions();
                AppService.runInUIThread(() => Messenger.Default.Send(new RefreshTransactionsSignal()));
            }

            return true;
        }

        public bool hasMultipleAccounts()
        {
            // Counts stored profiles only; the All Accounts profile is not in the dictionary.
            return Profiles.Count > 1;
        }
    }
}
