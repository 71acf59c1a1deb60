using System;
using System.Collections.Generic;
using System.Linq;
using GALSAZA.Core.Models;
using GALSAZA.Core.ViewModels;
using System.Diagnostics;
using System.Globalization;
using GALSAZA.Core.Helpers;
using Newtonsoft.Json;

namespace GALSAZA.Core.Settings
{
	/// <summary>
	/// Local settings.
	/// </summary>
	public static class LocalSettings
	{
		/// <summary>
		/// Storage for the translations.
		/// </summary>
		static Dictionary<string, TranslationValues> _translationValues = new Dictionary<string, TranslationValues>();

		/// <summary>
		/// Base URL for each environment. Each ends with "/" because HttpUri appends the controller
		/// name straight after it.
		/// </summary>
		const string _apiURLProduction = "https://galsaza.app.example/api/";
		const string _apiURLQABetaFarms = "https://galsaza-betafarms-web.app.example/api/";
		const string _apiURLQALab = "https://galsaza-qalab-web.app.example/api/";
		const string _apiURLDemo = "https://hc24demo.app.example/api/";
		const string _apiURLPortal = "https://galsaza-dev-web.app.example/api/";
		public const string IOS_Store_Url = "https://itunes.apple.com/il/app/galsaza/id928354282?mt=8";
		public const string Andorid_Store_Url = "https://play.google.com/store/apps/details?id=com.mobile.galsaza";
		public const string Trem_Condition_Link = "https://galsaza.app.example/PrivacyPolicy_en.html";

		/// <summary>
		/// Keys in the settings store. Renaming one leaves the value saved under the old key
		/// unread.
		/// </summary>
		const string _userName = "User Name";
		const string _password = "Password";
		const string _translationVersion = "Translation Version";
		const string _dateUserLocale = "User Locale";
		const string _translations = "Translations";
		const string _apiURLTypeName = "APIURLTypeName";
		const string _isStartsWith = "IsStartsWith";
		const string _isPushRegister = "IsPushRegister";
		const string _versionName = "VersionName";
		const string _apiURLOverride = "APIURLOverride";

		static ISettings _settings;
		/// <summary>
		/// Resolved from the IoC container on first use and cached. If it resolves to null, the
		/// next access tries again.
		/// </summary>
		static ISettings AppSettings
		{
			get
			{
				return _settings ?? (_settings = IocHelper.GetSingleton<ISettings>());
			}
		}

		public static SessionModel Session { get; set; }

		/// <summary>
		/// Getters return an empty string when no store resolves. Setters need a store.
		/// </summary>
		public static string UserName
		{
			get
			{
				if (AppSettings != null)
					return AppSettings.GetValueOrDefault<string>(_userName, "");
				return "";
			}
			set
			{
				// Save is called only when AddOrUpdateValue returns true.
				if (AppSettings.AddOrUpdateValue(_userName, value))
					AppSettings.Save();
			}
		}

		public static string Password
		{
			get
			{
				if (AppSettings != null)
					return AppSettings.GetValueOrDefault<string>(_password, "");
				return "";
			}
			set
			{
				if (AppSettings.AddOrUpdateValue(_password, value))
					AppSettings.Save();
			}
		}

		public static string StoredTranslations
		{
			get
			{
				if (AppSettings != null)
					return AppSettings.GetValueOrDefault<string>(_translations, "");
				return "";
			}
			set
			{
				if (AppSettings.AddOrUpdateValue(_translations, value))
					AppSettings.Save();
			}
		}

		public static string DateUserLocale
		{
			get
			{
				if (AppSettings != null)
					return AppSettings.GetValueOrDefault<string>(_dateUserLocale, "");
				return "";
			}
			set
			{
				if (AppSettings.AddOrUpdateValue(_dateUserLocale, value))
					AppSettings.Save();
			}
		}

		public static string TranslationVersion
		{
			get
			{
				if (AppSettings != null)
					return AppSettings.GetValueOrDefault<string>(_translationVersion, "");
				return "";
			}
			set
			{
				if (AppSettings.AddOrUpdateValue(_translationVersion, value))
					AppSettings.Save();
			}
		}

		/// <summary>
		/// The setter replaces the in-memory dictionary and persists it as JSON. GetTranslation
		/// reads that JSON whenever the in-memory dictionary is empty.
		/// </summary>
		public static Dictionary<string, TranslationValues> Translations
		{
			get
			{
				return _translationValues;
			}
			set
			{
				_translationValues = value;
				StoredTranslations = JsonConvert.SerializeObject(_translationValues);
			}
		}

		/// <summary>
		/// Stored as the URLTypes member name. Defaults to the name of Production.
		/// </summary>
		public static string APIURLTypeName
		{
			get
			{
				var defaultValue = Enum.GetName(typeof(URLTypes), URLTypes.Production);
				if (AppSettings != null)
					return AppSettings.GetValueOrDefault<string>(_apiURLTypeName, defaultValue);
				return defaultValue;
			}
			set
			{
				if (AppSettings.AddOrUpdateValue(_apiURLTypeName, value))
					AppSettings.Save();
			}
		}

		/// <summary>
		/// These bool getters have no null check on the store. Both default to true when nothing is
		/// stored.
		/// </summary>
		public static bool IsStartsWith
		{
			get
			{
				return AppSettings.GetValueOrDefault<bool>(_isStartsWith, true);
			}
			set
			{
				if (AppSettings.AddOrUpdateValue(_isStartsWith, value))
					AppSettings.Save();
			}
		}

		public static bool IsPushRegister
		{
			get
			{
				return AppSettings.GetValueOrDefault<bool>(_isPushRegister, true);
			}
			set
			{
				if (AppSettings.AddOrUpdateValue(_isPushRegister, value))
					AppSettings.Save();
			}
		}

		public static string VersionName
		{
			get
			{
				if (AppSettings != null)
					return AppSettings.GetValueOrDefault<string>(_versionName, "");
				return "";
			}
			set
			{
				if (AppSettings.AddOrUpdateValue(_versionName, value))
					AppSettings.Save();
			}
		}

		/// <summary>
		/// Base URL that replaces the selected environment's URL when set (a local portal).
		/// </summary>
		public static string APIURLOverride
		{
			get { return AppSettings != null ? AppSettings.GetValueOrDefault<string>(_apiURLOverride, "") : ""; }
			set
			{
				if (AppSettings.AddOrUpdateValue(_apiURLOverride, value))
					AppSettings.Save();
			}
		}

		/// <summary>
		/// Gets or sets the is from push.
		/// </summary>
		/// <value>The is from push.</value>
		public static bool IsFromPush { get; set; }

		/// <summary>
		/// Gets or sets the is app running.
		/// </summary>
		/// <value>The is app running.</value>
		public static bool IsAppRunning { get; set; }

		/// <summary>
		/// Gets or sets the push cow number.
		/// </summary>
		/// <value>The push cow number.</value>
		public static string PushCowNumber { get; set; }

		/// <summary>
		/// Gets or sets the push cow identifier.
		/// </summary>
		/// <value>The push cow identifier.</value>
		public static int PushCowId { get; set; }

		/// <summary>
		/// Gets or sets the is calving distress alert.
		/// </summary>
		/// <value><c>true</c> if is calving distress alert; otherwise, <c>false</c>.</value>
		public static bool IsCalvingDistressAlert { get; set; }

		/// <summary>
		/// Gets or sets the name of the push group.
		/// </summary>
		/// <value>The name of the push group.</value>
		public static string PushGroupName { get; set; }

		/// <summary>
		/// Gets or sets the push group identifier.
		/// </summary>
		/// <value>The push group identifier.</value>
		public static int PushGroupId { get; set; }

		/// <summary>
		/// Gets or sets the is rumination alert.
		/// </summary>
		/// <value><c>true</c> if is rumination alert; otherwise, <c>false</c>.</value>
		public static bool IsRuminationAlert { get; set; }

		public static bool IsDifferentVersion { get; set; }

		/// <summary>
		/// Always false, so callers gated on it never take that branch.
		/// </summary>
		public static bool IsIntroVersion
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the app configuration.
		/// This has settings that were sent by the portal admin.
		/// </summary>
		/// <value>The configuration.</value>
		public static ApplicationConfiguration Configuration { get; private set; }

		/// <summary>
		/// Gets the push device identifier.
		/// </summary>
		/// <value>The push device identifier.</value>
		public static string PushDeviceID { get; private set; }

		/// <summary>
		/// Gets the type of the push device.
		/// </summary>
		/// <value>The type of the push device.</value>
		public static MobileDeviceOperatingSystemType PushDeviceType { get; private set; }

		/// <summary>
		/// Options of API URL types.
		/// </summary>
		/// <value>The API URL types.</value>
		public static Dictionary<URLTypes, APIURLType> ApiUrlTypes { get; private set; }

		/// <summary>
		/// Gets the selected URL type.
		/// </summary>
		/// <value>The type of the selected URL.</value>
		public static APIURLType SelectedUrlType { get; private set; }

		public static string UniqueDeviceID { get; set; }

		/// <summary>
		/// Sets the API URL types.
		/// </summary>
		public static void SetAPIURLTypes()
		{
			// A version name ending in ".1000" marks a beta build, which hides QALab and Dev from
			// the list.
			var isBeta = VersionName.EndsWith(".1000");

			ApiUrlTypes = new Dictionary<URLTypes, APIURLType>();
			var urlTypes = (URLTypes[])Enum.GetValues(typeof(URLTypes));

			//Init
			APIURLType apiUrlType = new APIURLType();
			// Index counts only added entries, so skipped types leave no gap. For example, if the
			// third enum member is skipped, the fourth gets Index 2.
			int index = 0;
			foreach (URLTypes urlType in urlTypes)
			{
				if (isBeta)
					if (urlType == URLTypes.QALab || urlType == URLTypes.Dev)
						continue;

				// Every URLTypes member needs a case here. Without one, apiUrlType still holds the
				// previous entry and Add throws on the duplicate key.
				switch (urlType)
				{
					case URLTypes.Production:
						apiUrlType = new APIURLType { URLType = urlType, Description = "Farmer (recommended)", URL = _apiURLProduction, Index = index };
						break;
					case URLTypes.QABetaFarms:
						apiUrlType = new APIURLType { URLType = urlType, Description = "QA Beta Farms", URL = _apiURLQABetaFarms, Index = index };
						break;
					case URLTypes.QALab:
						apiUrlType = new APIURLType { URLType = urlType, Description = "QA Lab", URL = _apiURLQALab, Index = index };
						break;
					case URLTypes.Demo:
						apiUrlType = new APIURLType { URLType = urlType, Description = "Demo", URL = _apiURLDemo, Index = index };
						break;
					case URLTypes.Dev:
						apiUrlType = new APIURLType { URLType = urlType, Description = "Dev", URL = _apiURLPortal, Index = index };
						break;
				}
				ApiUrlTypes.Add(apiUrlType.URLType, apiUrlType);
				index++;
			}

			// An existing selection is kept across repeated calls. Enum.Parse throws if the stored
			// name is not a URLTypes member. A valid name that was filtered out on a beta build
			// falls back to Production.
			if (SelectedUrlType == null)
			{
				//set selected type
				APIURLType storedUrlType;
				SelectedUrlType = ApiUrlTypes.TryGetValue((URLTypes)Enum.Parse(typeof(URLTypes), APIURLTypeName), out storedUrlType) ? storedUrlType : ApiUrlTypes[URLTypes.Production];
			}
		}

		/// <summary>
		/// Sets the selected URL type.
		/// </summary>
		/// <param name="apiURLType">API URL type.</param>
		public static void SetSelectedUrlType(APIURLType apiURLType)
		{
			SelectedUrlType = apiURLType;
			// Persisted by enum name so SetAPIURLTypes can restore it while SelectedUrlType is
			// unset.
			APIURLTypeName = Enum.GetName(typeof(URLTypes), SelectedUrlType.URLType);
		}

		/// <summary>
		/// Login the specified userName and password.
		/// </summary>
		/// <param name="userName">User name.</param>
		/// <param name="password">Password.</param>
		public static void Login(string userName, string password)
		{
			// Both values go to the settings store. LogOut resets them to empty strings, which is
			// the state IsLogedIn checks for.
			UserName = userName;
			Password = password;
		}

		/// <summary>
		/// Log out.
		/// </summary>
		public static void LogOut()
		{
			UserName = "";
			Password = "";
		}

		/// <summary>
		/// Determines whether this instance is log ed in.
		/// </summary>
		/// <returns><c>true</c> if this instance is log ed in; otherwise, <c>false</c>.</returns>
		public static bool IsLogedIn()
		{
			// Empty is also what the getters return when nothing is stored or no store resolves.
			return UserName != string.Empty && Password != string.Empty;
		}

		/// <summary>
		/// Sets the application configuration.
		/// </summary>
		/// <param name="configuration">Configuration.</param>
		public static void SetConfiguration(ApplicationConfiguration configuration)
		{
			Configuration = configuration;
		}

		/// <summary>
		/// Sets the push device ID.
		/// </summary>
		/// <param name="pushDeviceID">Push device ID.</param>
		/// <param name="pushDeviceType">Push device type.</param>
		public static void SetPushDeviceID(string pushDeviceID, MobileDeviceOperatingSystemType pushDeviceType)
		{
			PushDeviceID = pushDeviceID;
			PushDeviceType = pushDeviceType;
		}

		/// <summary>
		/// Sets the sesion.
		/// </summary>
		/// <returns><c>true</c>, if sesion was set, <c>false</c> otherwise.</returns>
		/// <param name="sessionModel">Session model.</param>
		public static bool SetSesion(SessionModel sessionModel)
		{
			Session = sessionModel;
			return true;
		}

		/// <summary>
		/// Gets the translation.
		/// </summary>
		/// <returns>The translation.</returns>
		/// <param name="translationKey">Translation key.</param>
		/// <param name="defaultValue">Default value.</param>
		public static string GetTranslation(string translationKey, string defaultValue = "")
		{
			// The key is lower-cased invariantly. With an ordinal dictionary, only lower-case
			// entries can match.
			if (translationKey == null)
				return defaultValue;
			translationKey = translationKey.ToLowerInvariant();
			Dictionary<string, TranslationValues> terms = new Dictionary<string, TranslationValues>();

			// An empty in-memory dictionary falls back to parsing the persisted JSON on every
			// call. The parsed result is not kept.
			if ((_translationValues != null) && (_translationValues.Count > 0))
			{
				terms = _translationValues;
			}
			else
			{
				terms = JsonConvert.DeserializeObject<Dictionary<string, TranslationValues>>(StoredTranslations);
			}

			if (terms == null)
				return defaultValue;

			// A key whose SingleForm is null is treated as missing.
			if (terms.ContainsKey(translationKey) && terms[translationKey].SingleForm != null)
			{
				return terms[translationKey].SingleForm;
			}
			else if (terms.Count > 0)
			{
				// When translations exist but lack the key, the result is "#" plus the lower-cased
				// key: "Hours" gives "#hours". defaultValue is returned only when there are no
				// terms at all.
				return "#" + translationKey;
			}

			return defaultValue;
		}

		/// <summary>
		/// Gets the available actions.
		/// </summary>
		/// <returns>The available actions.</returns>
		public static GeneralActions[] GetAvailableActions()
		{
			// Distinct removes enum members that share a numeric value, since GetValues lists each
			// alias separately.
			GeneralActions[] generalActions = ((GeneralActions[])Enum.GetValues(typeof(GeneralActions))).Distinct().ToArray();
			return GetAvailableActions(generalActions);
		}

		public static GeneralActions[] GetAvailableActions(GeneralActions[] generalActions)
		{
			List<GeneralActions> availableActions = new List<GeneralActions>();
			try
			{
				availableActions = new List<GeneralActions>(generalActions);
				// With no configuration, every requested action is available.
				if (Configuration == null)
					return availableActions.ToArray();

				if (Configuration.WorkModes == null || Configuration.WorkModes.Sections == null)
				{
					// The replacement is written onto the shared Configuration, so later calls see
					// it too.
					Configuration.WorkModes = new WorkModes();
				}

				// Without a BatchAction section, no action is restricted.
				if (!Configuration.WorkModes.Sections.ContainsKey(WorkModeSections.BatchAction))
					return availableActions.ToArray();

				var workModeOFfgroup = Configuration.WorkModes.Sections[WorkModeSections.BatchAction];
				if (workModeOFfgroup != null)
				{
					foreach (var key in workModeOFfgroup.Keys)
					{
						if (workModeOFfgroup.ContainsKey(key))
						{
							// Any state other than Enabled removes the mapped action. Options
							// without a case below have no effect.
							if (workModeOFfgroup[key] != PortalFieldState.Enabled)
							{
								switch (key)
								{
									case WorkModeOptions.DoNotBreed:
										if (availableActions.Contains(GeneralActions.DNB))
										{
											availableActions.Remove(GeneralActions.DNB);
										}
										break;
									case WorkModeOptions.Calving:
										if (availableActions.Contains(GeneralActions.Calving))
										{
											availableActions.Remove(GeneralActions.Calving);
										}
										break;
									case WorkModeOptions.Insimination:
										if (availableActions.Contains(GeneralActions.AI))
										{
											availableActions.Remove(GeneralActions.AI);
										}
										break;
									case WorkModeOptions.MoveCowsToGroup:
										if (availableActions.Contains(GeneralActions.ChangeGroup))
										{
											availableActions.Remove(GeneralActions.ChangeGroup);
										}
										break;
									case WorkModeOptions.PregnancyTest:
										if (availableActions.Contains(GeneralActions.PregnancyCheck))
										{
											availableActions.Remove(GeneralActions.PregnancyCheck);
										}
										break;
									case WorkModeOptions.SetTag:
										if (availableActions.Contains(GeneralActions.AssignTag))
										{
											availableActions.Remove(GeneralActions.AssignTag);
										}
										break;
									case WorkModeOptions.RemoveTags:
										if (availableActions.Contains(GeneralActions.RemoveTag))
										{
											availableActions.Remove(GeneralActions.RemoveTag);
										}
										break;
								}
							}
						}
					}
				}
			}
			catch (Exception ee)
			{
				// Breaks into an attached debugger, then throws with a message naming the likely
				// cause. The original exception is kept as InnerException.
				if (System.Diagnostics.Debugger.IsAttached)
					System.Diagnostics.Debugger.Break();
				var message = "Custom Exception: Other exception";
				if (generalActions == null)
				{
					message = "Custom Exception: generalActions is null";
				}
				else if (generalActions.Length == 0)
				{
					message = "Custom Exception: generalActions has 0 elements";
				}
				else if (Configuration.WorkModes.Sections == null)
				{
					message = "Custom Exception: Configuration.WorkModes.Sections is null";
				}

				throw new Exception(message, ee);
			}

			return availableActions.ToArray();
		}

		/// <summary>
		/// Gets the type of the alert.
		/// </summary>
		/// <returns>The alert type string.</returns>
		/// <param name="calvingDistressAlertType">Calving distress alert type.</param>
		public static string GetAlertTypeString(CalvingDistressAlertType calvingDistressAlertType)
		{
			string translationKey;
			switch (calvingDistressAlertType)
			{
				case CalvingDistressAlertType.Labor:
					translationKey = "Labor";
					break;
				case CalvingDistressAlertType.AdvancedLabor:
					translationKey = "AdvancedLabor";
					break;
				case CalvingDistressAlertType.Help:
					translationKey = "Help";
					break;
				case CalvingDistressAlertType.PostLabor:
					translationKey = "PostLabor";
					break;
				default:
					translationKey = string.Empty;
					break;
			}
			// Unknown alert types look up an empty key, so GetTranslation's usual fallbacks apply.
			return LocalSettings.GetTranslation(translationKey, string.Empty);
		}

		/// <summary>
		/// check if feature is supported for this user
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static bool IsFeatureSupported(string feature)
		{
			// Features are on by default; only an explicit false entry disables one. Configuration
			// must already be set, or this throws.
			if (Configuration.SupportedFeatures == null || Configuration.SupportedFeatures.NewFeatures == null || Configuration.SupportedFeatures.NewFeatures.Count == 0 || !Configuration.SupportedFeatures.NewFeatures.ContainsKey(feature))
			{
				return true;
			}

			return Configuration.SupportedFeatures.NewFeatures[feature];
		}

		/// <summary>
		/// check if report is supported for this user
		/// </summary>
		/// <param name="report"></param>
		/// <returns></returns>
		public static bool IsReportSupported(string report)
		{
			bool isSupported = IsFeatureSupported(report);
			if (isSupported)
			{
				// Under the legacy business model, BizModelSupportedReports is ignored. Otherwise
				// the report must also not be marked false there.
				if (Configuration.BizModel == BizModelModes.Legacy)
				{
					return isSupported;
				}

				if (Configuration.SupportedFeatures == null || Configuration.SupportedFeatures.BizModelSupportedReports == null || Configuration.SupportedFeatures.BizModelSupportedReports.Count == 0
					|| !Configuration.SupportedFeatures.BizModelSupportedReports.ContainsKey(report))
				{
					return true;
				}

				return Configuration.SupportedFeatures.BizModelSupportedReports[report];
			}

			return false;
		}

		/// <summary>
		/// Compares versions with their last dot-separated segment dropped, so "2.3.1" matches
		/// "2.3.7" but not "2.4.0". Both strings need at least one dot or Substring throws. This
		/// method never sets IsDifferentVersion back to false.
		/// </summary>
		public static bool CheckIfDifferentVersion(string version)
		{
			int index = version.LastIndexOf(".");
			string newVersion = version.Substring(0, index);

			if (string.IsNullOrEmpty(VersionName))
			{
				IsDifferentVersion = true;
			}
			else
			{
				int index2 = VersionName.LastIndexOf(".");
				string ver = VersionName.Substring(0, index2);
				if (newVersion != ver)
				{
					IsDifferentVersion = true;
				}
			}
			return IsDifferentVersion;
		}

		/// <summary>
		/// The invariant UI culture has an empty name, so en-US is stored instead. VersionName is
		/// rewritten only when the part before its last dot changes, which also sets
		/// IsDifferentVersion.
		/// </summary>
		public static void InitCultureAndVersion(string version)
		{
			if (!string.IsNullOrEmpty(CultureInfo.CurrentUICulture.Name))
			{
				DateUserLocale = CultureInfo.CurrentUICulture.Name;
			}
			else
			{
				DateUserLocale = "en-US";
			}

			if (CheckIfDifferentVersion(version))
			{
				VersionName = version;
			}
		}
	}
}
