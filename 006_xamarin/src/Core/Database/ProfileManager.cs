/*
 * Keeps app-wide profile state in one static instance: the profile list loaded from
 * DatabaseManager, the active profile, and a working copy for an add or edit screen. The list
 * starts null, so UpdateProfileList must run before Count, SetActiveProfile or the duplicate-name
 * check can see any profiles. ActiveProfile is either a copy taken from the list or the shared
 * non-profile profile built in the static constructor. AddProfile and UpdateProfile validate
 * through CheckProfileData, save through DatabaseManager and reload the list. They return null on
 * success, or a profile carrying translated error texts on failure.
 */
using System;
using System.Collections.Generic;
using QuavaRel.DiagnosticApp.Core.Database;

namespace QuavaRel.DiagnosticApp.Core.ProfileManagers
{
    public class ProfileManager
    {
        private static readonly ProfileManager instance;
        private static Profile _nonProfileProfile;
        /// <summary>
        /// ID of the profile last made active, or -1 after SetNonProfileMode; it is 0 until either
        /// of those runs.
        /// </summary>
        private int _activeId;



        /// <summary>
        /// Starts with no editing in progress; NonProfileMode starts false and ActiveProfile null
        /// until SetActiveProfile or SetNonProfileMode is called.
        /// </summary>
        private ProfileManager()
        {
            SetEditngNone();
        }



        /// <summary>
        /// Runs once before first use. The non-profile profile is built in plain-text mode, so the
        /// empty passwords assigned here are stored as given; its ports are 8080 for menu, 8081 for
        /// action and 21 for FTP.
        /// </summary>
        static ProfileManager()
        {
            instance = new ProfileManager();
            _nonProfileProfile = new Profile(true)
            {
                MenuName = "",
                MenuPort = "8080",
                MenuPassword = "",

                ActionPassword = "",
                ActionLogin = "",
                ActionPort = "8081",

                Ip = "10.10.10.165",

                FtpLogin = "",
                FtpPassword = "",
                FtpPort = "21",
                
            };
        }



        public static ProfileManager Instance
        {
            get { return instance; }
        }



        public bool NonProfileMode { get; private set; }



        /// <summary>
        /// Throws NullReferenceException while CurrentProfileList is still null, that is, before
        /// the first UpdateProfileList.
        /// </summary>
        public int Count
        {
            get { return CurrentProfileList.Count; }
        }

        public List<Profile> CurrentProfileList { get; private set; }
        public Profile ActiveProfile { get; private set; }
        public Profile ProfileForEditing { get; private set; }
        public ProfileEditingType TypeOfEditing { get; private set; }



        public enum ProfileEditingType
        {
            Add,
            Edit,
            None
        }



        /// <summary>
        /// Needs ActiveProfile to be set; the editor works on a copy, so unsaved changes leave
        /// ActiveProfile untouched.
        /// </summary>
        public void SetEditngEdit()
        {
            TypeOfEditing = ProfileEditingType.Edit;
            ProfileForEditing = ActiveProfile.CopyNotNonProfile();
        }



        /// <summary>
        /// The working profile gets the default ports from GetNewProfile and is in encoded mode.
        /// </summary>
        public void SetEditngAdd()
        {
            TypeOfEditing = ProfileEditingType.Add;
            ProfileForEditing = GetNewProfile();
        }



        public void SetEditngNone()
        {
            TypeOfEditing = ProfileEditingType.None;
            ProfileForEditing = null;
        }



        /// <summary>
        /// Replaces the list with a fresh load; Profile objects handed out earlier are not part of
        /// the new list.
        /// </summary>
        public void UpdateProfileList()
        {
            CurrentProfileList = DatabaseManager.GetAllProfiles();
        }



        /// <summary>
        /// Searches the list by ID; on a match the active profile becomes an independent copy and
        /// non-profile mode ends. An unknown ID throws a plain Exception, and a list that was never
        /// loaded throws NullReferenceException.
        /// </summary>
        public void SetActiveProfile(int id)
        {
            foreach (Profile profile in CurrentProfileList)
            {
                if (profile.ID == id)
                {
                    ActiveProfile = profile.CopyNotNonProfile();
                    _activeId = id;
                    NonProfileMode = false;
                    return;
                }
            }

            throw new Exception();
        }



        /// <summary>
        /// After the row is removed the list is reloaded; only an empty result switches to
        /// non-profile mode, otherwise ActiveProfile is left as it was.
        /// </summary>
        public void DeleteProfile(int id)
        {
            DatabaseManager.RemoveProfile(id);
            UpdateProfileList();

            // Если профилей не осталось, переходим в режим без профиля.
            if (CurrentProfileList != null && CurrentProfileList.Count == 0)
            {
                SetNonProfileMode();
            }
        }



        /// <summary>
        /// Returns null when the profile was saved; otherwise returns the validation result, whose
        /// ProfileName and Ip fields carry the error texts and whose Valid is false.
        /// </summary>
        public Profile AddProfile(Profile profile)
        {
            // Проверка на корректность данных.
            Profile result = CheckProfileData(profile);
            if (!result.Valid)
            {
                return result;
            }
            // Все корректно, добавляем в базу.

            DatabaseManager.AddProfile(profile);
            UpdateProfileList();
            return null;
        }



        /// <summary>
        /// Проверка профиля на корректность введеных данных.
        /// </summary>
        /// <param name="editedProfile"></param>
        /// <returns> inverval result содержит ошибки проверки, если validity = false</returns>
        private Profile CheckProfileData(Profile editedProfile)
        {
            Profile internalResult = new Profile(true);
            var translator = CommonSingleton.Instance.CommonInterface;
            string error = translator.Translate("NameIsEmpty");
            // Starts valid; each failed check flips Valid and writes a translated message into the
            // field it concerns.
            internalResult.Valid = true;


            #region Изменение имени.
            // An empty name does not return early, so the Ip check below still runs and both
            // errors can be reported together.
            if (string.IsNullOrEmpty(editedProfile.ProfileName))
            {
                internalResult.ProfileName = error;
                internalResult.Valid = false;
            }
            else
            {
                bool Check = false;
                // Only the space character counts as blank here, so a name of tabs passes; a name
                // of spaces only returns at once with the empty-name error.
                foreach (char c in editedProfile.ProfileName)
                {
                    if (c != ' ')
                    {
                        Check = true;
                        break;
                    }
                }

                if (!Check)
                {
                    internalResult.ProfileName = error;
                    internalResult.Valid = false;

                    return internalResult;
                }

                if (CurrentProfileList != null)
                {
                    foreach (Profile checkingProfile in CurrentProfileList)
                    {
                        // Names are compared case-sensitively, and the ID test lets a profile
                        // being edited keep its own name.
                        if (editedProfile.ProfileName == checkingProfile.ProfileName && editedProfile.ID != checkingProfile.ID)
                        {
                            internalResult.ProfileName = translator.Translate("ProfileNameDuplicate");
                            internalResult.Valid = false;
                            return internalResult;
                        }
                    }
                }
            }
            #endregion


            #region Изменение айпи.
            // Only the length is tested: null or three characters or fewer fails, e.g. "1.2" (3)
            // is rejected while "1.2.3" (5) passes.
            if (editedProfile.Ip == null || editedProfile.Ip.Length <= 3)
            {
                internalResult.Ip = translator.Translate("IpIsTooShort");
                internalResult.Valid = false;
            }
            #endregion

            return internalResult;
        }



        /// <summary>
        /// Обновляет активный профиль.
        /// </summary>
        /// <param name="profile"></param>
        public Profile UpdateProfile(Profile profile)
        {
            // Делаем обновляемый профиль активным.
            SetActiveProfile(profile.ID);

            // SetActiveProfile above runs before validation, so an ID missing from the list throws
            // first, and _activeId now holds this profile's ID.
            Profile result = CheckProfileData(profile);
            // Если что-то не так, пользователю мы уже вернули инфу о том какие поля отредактированны неверно.
            if (!result.Valid)
            {
                return result;
            }

            // Все хорошо, обновляем профиль.
            DatabaseManager.UpdateProfile(profile);
            UpdateProfileList();

            // Takes a new copy from the reloaded list so ActiveProfile reflects what was just
            // saved.
            if (_activeId != -1)
            {
                SetActiveProfile(_activeId);    
            }
            

            return null;
        }



        /// <summary>
        /// Устанавливает экран в режим без профиля.
        /// </summary>
        public void SetNonProfileMode()
        {
            // _activeId is reset on every call, but the shared profile is assigned only on
            // entering the mode. ActiveProfile is then that static instance itself, not a copy, so
            // changes made through it stay for the life of the process.
            _activeId = -1;

            if (NonProfileMode)
            {
                return;
            }
            ActiveProfile = _nonProfileProfile;
            NonProfileMode = true;
        }



        /// <summary>
        /// Возвращает профиль с портами по умолчанию.
        /// </summary>
        /// <returns></returns>
        public Profile GetNewProfile()
        {
            // Built in encoded mode with the same default ports as the non-profile profile, and
            // with the menu connection switched on.
            return new Profile(false) { ActionPort = "8081", MenuPort = "8080", MenuActive = true, FtpPort="21" };
        }
    }
}
