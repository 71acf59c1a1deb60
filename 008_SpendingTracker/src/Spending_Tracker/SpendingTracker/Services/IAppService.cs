using System;
using System.Threading.Tasks;
using SpendingTracker.Database;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Services
{
    /// <summary>
    /// App service abstract interface
    /// </summary>
    public interface IAppService
    {
        bool enoughSpaceToShowCategories();
        /// <summary>
        /// Localisation support.
        /// </summary>
        string getCurrencySymbol();
        /// <summary>
        /// The currency and number decimal separators can differ by locale. Use the one that
        /// matches the string being parsed.
        /// </summary>
        string getCurrencyDecimalSeparator();
        string getNumberDecimalSeparator();
        int getCurrencyDecimalDigits();
        /// <summary>
        /// Two separate providers. Amounts that need a sign shown must use
        /// getSignedCurrencyFormatter.
        /// </summary>
        IFormatProvider getCurrencyFormatter();
        IFormatProvider getSignedCurrencyFormatter();
        /// <summary>
        /// Only the symbol is passed in. Separators and decimal digits still come from the getters
        /// above.
        /// </summary>
        void updateCurrencyFormatter(string currencySymbol);

        /// <summary>
        /// Gets the string for a system colour.
        /// </summary>
        /// <returns>The colour string.</returns>
        /// <param name="systemColour">System colour.</param>
        string getStringFromSystemColour(string systemColour);

        /// <summary>
        /// Gets the gradient brush from key.
        /// </summary>
        /// <returns>The gradient brush.</returns>
        /// <param name="key">Key.</param>
        object getBackgroundGradient(string key);

        /// <summary>
        /// Gets the platform-specific colour.
        /// </summary>
        /// <returns>The colour.</returns>
        /// <param name="key">Key.</param>
        object getForegroundColour(string key);

        /// <summary>
        /// Gets the path of the database.
        /// </summary>
        /// <returns>The database path.</returns>
        string getDBPath();

        /// <summary>
        /// getDBPath gives the location and these give the file names. The live, temp and backup
        /// names are separate so one does not stand in for another.
        /// </summary>
        string getDBName();

        string getDBTempName();
        string getDBBackupName();

        /// <summary>
        /// Gets base uri of this assembly.
        /// </summary>
        /// <returns>The Uri.</returns>
        string getBaseAssetsUri();

        /// <summary>
        /// Switch to the backup database by updating the file name in Settings
        /// </summary>
        /// <returns><c>true</c>, if database was opened successfully, <c>false</c> otherwise.</returns>
        Task<bool> switchDatabase(STDatabase.Source source, DateTime backupDate);

        /// <summary>
        /// Returns localised version of a string.
        /// </summary>
        /// <returns>Localised string.</returns>
        /// <param name="text">String to localise.</param>
        string localisedString(string text);

        /// <summary>
        /// Returns true if an option is ticked.
        /// </summary>
        /// <param name="key">Key.</param>
        bool optionEnabled(string key);

        /// <summary>
        /// Gets the value associated with a persistent key.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="type">Type.</param>
        object getOptionValueForKey(string key, Type type);

        /// <summary>
        /// T replaces the Type argument, but the result is still object, so callers must cast it.
        /// </summary>
        object getOptionValueForKey<T>(string key);

        /// <summary>
        /// Sets the value associated with a persistent key.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        void setOptionValueForKey(string key, object value);

        /// <summary>
        /// Removes the value associated with a persistent key.
        /// </summary>
        /// <param name="key"></param>
        void removeOptionValueForKey(string key);
        /// <summary>
        /// Log a message to the log file.
        /// </summary>
        /// <param name="message">Message.</param>
        void logDebug(string message);
        /// <summary>
        /// A second level beside logDebug for messages written to the log file.
        /// </summary>
        void logInfo(string message);

        /// <summary>
        /// Parse an amount retrieved from the Views.
        /// </summary>
        /// <returns>The amount.</returns>
        /// <param name="doubleString">Double string.</param>
        double parseDouble(string doubleString);

        /// <summary>
        /// Get the width of main screen.
        /// </summary>
        /// <returns>The main width.</returns>
        double getMainWidth();

        /// <summary>
        /// Check whether locale is US-based (just for manipulating new date string format).
        /// </summary>
        /// <returns><c>true</c>, if the locale is US-based, <c>false</c> otherwise.</returns>
        bool isUS();

        /// <summary>
        /// Check Windows 10.
        /// </summary>
        /// <returns><c>true</c>, if running on Windows 10, <c>false</c> otherwise.</returns>
        bool isWindows10();

        /// <summary>
        /// Shows Pro Upgrade Alert if app not Pro.
        /// </summary>
        /// <param name="message">Message to show if not Pro.</param>
        /// <returns><c>true</c>, if is Pro, <c>false</c> otherwise.</returns>
        Task<bool> showProUpgradeAlert(string message);

        /// <summary>
        /// Shows message wth type
        /// </summary>
        /// <param name="message">Message to show.</param>
        /// <param name="type">Type</param>
        Task showAlert(string message, string type);

        /// <summary>
        /// Checks that we still have internet connection.
        /// </summary>
        bool hasInternet();

        /// <summary>
        /// Checks whether app is snapped or not (only applies for Windows Platform).
        /// </summary>
        bool isSnapped();

        /// <summary>
        /// Check if ProUpgrade key set.
        /// </summary>
        /// <returns><c>true</c>, if this app has ProUpgrade key, <c>false</c> otherwise.</returns>
        bool hasProUpgrade();

        /// <summary>
        /// Lets shared code branch for Android, just as isWindows10 and isSnapped cover Windows.
        /// </summary>
        bool isAndroid();

        /// <summary>
        /// Takes no arguments. It only signals that data changed, not what changed.
        /// </summary>
        void flagDataChanged();

        /// <summary>
        ///  Generates a key for storing pins
        /// </summary>
        string getPinKey(ProfileViewModel profile, string function);

        /// <summary>
        /// key is expected to come from getPinKey, so both profile and function are part of it.
        /// </summary>
        bool isPinned(string key);

        /// <summary>
        /// Returns a Task so callers can wait until the action has run on the UI thread.
        /// </summary>
        Task runInUIThread(Action action);
        string getUUID();

        /// <summary>
        /// Callers can await the migration and read from the bool whether it succeeded.
        /// </summary>
        Task<bool> migrateV1Token();
    }
}
