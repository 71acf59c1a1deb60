using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Lifecycle;
using Dropbox.Api;

namespace SpendingTracker.Utilities
{
    /// <summary>
    /// App-wide helpers: the option store (the app's shared preferences), logging, device and formatting helpers.
    /// </summary>
    public static partial class Utils
    {
        const string PREFERENCES_NAME = "SpendingTracker";
        const string TAG = "SpendingTracker";

        static ISharedPreferences getPreferences(string store = PREFERENCES_NAME)
        {
            return Application.Context.GetSharedPreferences(store, FileCreationMode.Private);
        }

        #region Options

        static object getDefaultValue(Type type)
        {
            if (type == typeof(int))
            {
                return 0;
            }
            if (type == typeof(bool))
            {
                return false;
            }
            if (type == typeof(long))
            {
                return 0L;
            }
            if (type == typeof(double))
            {
                return 0d;
            }
            if (type == typeof(float))
            {
                return 0f;
            }
            return null;
        }

        public static object getOptionValueForKey(string key)
        {
            IDictionary<string, object> all = getPreferences().All;
            return all != null && all.TryGetValue(key, out object value) ? value : null;
        }

        public static object getOptionValueForKey(string key, Type type)
        {
            ISharedPreferences preferences = getPreferences();
            if (!preferences.Contains(key))
            {
                return getDefaultValue(type);
            }
            if (type == typeof(int))
            {
                return preferences.GetInt(key, 0);
            }
            if (type == typeof(bool))
            {
                return preferences.GetBoolean(key, false);
            }
            if (type == typeof(long))
            {
                return preferences.GetLong(key, 0L);
            }
            if (type == typeof(float))
            {
                return preferences.GetFloat(key, 0f);
            }
            if (type == typeof(double))
            {
                return double.Parse(preferences.GetString(key, "0"), CultureInfo.InvariantCulture);
            }
            return preferences.GetString(key, null);
        }

        static void putValue(ISharedPreferencesEditor editor, string key, object value)
        {
            switch (value)
            {
                case null:
                    editor.Remove(key);
                    break;
                case int i:
                    editor.PutInt(key, i);
                    break;
                case bool b:
                    editor.PutBoolean(key, b);
                    break;
                case long l:
                    editor.PutLong(key, l);
                    break;
                case float f:
                    editor.PutFloat(key, f);
                    break;
                case double d:
                    editor.PutString(key, d.ToString("R", CultureInfo.InvariantCulture));
                    break;
                default:
                    editor.PutString(key, value.ToString());
                    break;
            }
        }

        public static void setOptionValueForKey(string key, object value)
        {
            ISharedPreferencesEditor editor = getPreferences().Edit();
            putValue(editor, key, value);
            editor.Commit();
        }

        public static void setOptionValueForKey(string store, string key, object value)
        {
            ISharedPreferencesEditor editor = getPreferences(store).Edit();
            putValue(editor, key, value);
            editor.Commit();
        }

        public static bool optionEnabled(string key)
        {
            return getOptionValueForKey(key) is bool enabled && enabled;
        }

        public static bool hasOption(string key)
        {
            return getPreferences().Contains(key);
        }

        public static void removeOptionValueForKey(string key)
        {
            getPreferences().Edit().Remove(key).Commit();
        }

        #endregion

        #region Logging

        public static void logDebug(string message)
        {
            Android.Util.Log.Debug(TAG, message);
        }

        public static void logInfo(string message)
        {
            Android.Util.Log.Info(TAG, message);
        }

        public static bool crashReportingEnabled()
        {
            return !optionEnabled("crash_reports_disabled");
        }

        #endregion

        #region Device

        public static bool isAndroidQ()
        {
            return Build.VERSION.SdkInt >= BuildVersionCodes.Q;
        }

        public static bool isUIThread()
        {
            return Looper.MyLooper() == Looper.MainLooper;
        }

        public static bool appIsInForeground()
        {
            return ProcessLifecycleOwner.Get().Lifecycle.CurrentState.IsAtLeast(Lifecycle.State.Started);
        }

        public static string getDeviceName()
        {
            return Build.Manufacturer + " " + Build.Model;
        }

        public static Guid getUUID()
        {
            string uuid = (string)getOptionValueForKey("device_uuid", typeof(string));
            if (uuid == null || !Guid.TryParse(uuid, out Guid guid))
            {
                guid = Guid.NewGuid();
                setOptionValueForKey("device_uuid", guid.ToString());
            }
            return guid;
        }

        public static bool hasInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        #endregion

        #region Formatting

        public static Color? getColourFromString(string colour)
        {
            if (string.IsNullOrEmpty(colour))
            {
                return null;
            }
            try
            {
                return Color.ParseColor(colour.StartsWith("#") ? colour : "#" + colour);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string localisedString(string text)
        {
            return text;
        }

        public static bool isUS()
        {
            return CultureInfo.CurrentCulture.Name == "en-US";
        }

        /// <summary>
        /// Parses an amount typed with the locale's decimal separator; double.MinValue when it is not a number.
        /// </summary>
        public static double parseDouble(string text)
        {
            if (text != null && double.TryParse(text, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out double value))
            {
                return value;
            }
            return double.MinValue;
        }

        #endregion

        #region Dropbox

        /// <summary>
        /// The stored Dropbox link: a refresh token (used with the app key) or a long-lived access token; null when not linked.
        /// </summary>
        public static (bool useDropboxAppKey, string token)? getDropboxToken()
        {
            string refreshToken = (string)getOptionValueForKey("dropbox_refresh_token", typeof(string));
            if (!string.IsNullOrEmpty(refreshToken))
            {
                return (true, refreshToken);
            }
            string accessToken = (string)getOptionValueForKey("dropbox_access_token", typeof(string));
            if (!string.IsNullOrEmpty(accessToken))
            {
                return (false, accessToken);
            }
            return null;
        }

        /// <summary>
        /// A client on the stored Dropbox link; null when not linked.
        /// </summary>
        public static DropboxClient getDropboxClient()
        {
            (bool useDropboxAppKey, string token)? dropboxToken = getDropboxToken();
            if (dropboxToken == null)
            {
                return null;
            }
            return dropboxToken.Value.useDropboxAppKey ? new DropboxClient(dropboxToken.Value.token, "YOUR_DROPBOX_APP_KEY") : new DropboxClient(dropboxToken.Value.token);
        }

        public static Task removeDropboxToken()
        {
            removeOptionValueForKey("dropbox_refresh_token");
            removeOptionValueForKey("dropbox_access_token");
            return Task.CompletedTask;
        }

        #endregion
    }
}
