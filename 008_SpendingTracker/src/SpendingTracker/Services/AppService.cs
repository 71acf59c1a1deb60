/*
 * Android implementation of the app-wide service interface. Many members return fixed platform
 * answers, and others forward to Utils or SpendingTrackerApp. Currency formatting rests on the
 * shared SpendingTrackerApp.currencyInfo. updateCurrencyFormatter replaces that object with a
 * changed clone rather than editing it, so a formatter handed out earlier keeps its old symbol.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Java.Util;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.ViewModels;
using SpendingTracker.Utilities;
using static SpendingTracker.Database.STDatabase;
using Android.Graphics;

namespace SpendingTracker.Services
{
	public class AppService : IAppService
	{
		public string getBaseAssetsUri()
		{
			return null;
		}

		public string getDBPath()
		{
			// The database file sits directly in the user profile folder under the fixed name from
			// getDBName.
			var folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
			return System.IO.Path.Combine(folder, getDBName());
		}

		public string getDBName()
		{
			return "SpendingTracker.sqlite";
		}

		public string getDBBackupName()
		{
			return "SpendingTrackerBackup.sqlite";
		}

		public string getDBTempName()
		{
			return "SpendingTrackerTemp.sqlite";
		}

		public async Task<bool> switchDatabase(Source source, DateTime backupDate)
		{
			// The switch runs on the thread pool so the caller is not blocked while the database
			// is swapped.
			var response = await Task.Run(() => {
				return SpendingTrackerApp.Instance.switchDatabase(source, backupDate);
			});
			return response;
		}

		public bool enoughSpaceToShowCategories()
		{
			return true;
		}

		#region Format Methods
		public string getCurrencySymbol()
		{
			return SpendingTrackerApp.currencyInfo.CurrencySymbol;
		}

		public string getCurrencyDecimalSeparator()
		{
			return SpendingTrackerApp.currencyInfo.CurrencyDecimalSeparator;
		}

		public string getNumberDecimalSeparator()
		{
			return SpendingTrackerApp.currencyInfo.NumberDecimalSeparator;
		}

		public int getCurrencyDecimalDigits()
		{
			return SpendingTrackerApp.currencyInfo.CurrencyDecimalDigits;
		}

		public System.IFormatProvider getCurrencyFormatter()
		{
			return SpendingTrackerApp.currencyInfo;
		}

		public System.IFormatProvider getSignedCurrencyFormatter()
		{
			// The shared info is cloned so the pattern change does not leak into
			// getCurrencyFormatter. Pattern 1 puts the minus before the symbol, so -5 with symbol
			// "$" formats as "-$5.00".
			System.Globalization.NumberFormatInfo outgoingInfo = (System.Globalization.NumberFormatInfo)((System.Globalization.NumberFormatInfo)getCurrencyFormatter()).Clone();
			outgoingInfo.CurrencyNegativePattern = 1;
			return outgoingInfo;
		}

		public void updateCurrencyFormatter(string currencySymbol)
		{
			System.Globalization.NumberFormatInfo newInfo = (System.Globalization.NumberFormatInfo)SpendingTrackerApp.currencyInfo.Clone();
			// "Default" is a marker value: the stored currency_default option supplies the symbol
			// instead.
			if (currencySymbol != "Default")
			{
				newInfo.CurrencySymbol = currencySymbol;
			}
			else
			{
				newInfo.CurrencySymbol = (string)Utils.getOptionValueForKey("currency_default", typeof(string));
			}
			// Swapping in a new object means later getCurrencyFormatter calls see the new symbol.
			SpendingTrackerApp.currencyInfo = newInfo;
		}


		public string getStringFromSystemColour(string systemColourName)
		{
			return "Brown";
		}

		public object getBackgroundGradient(string key)
		{
			return null;
		}

		public object getForegroundColour(string key)
		{
			Color forecolor;
			switch (key)
			{
				case "Carry":
					// Carry is shown amber like a transfer unless the strategy counts it as
					// income, in which case it uses the income green.
					if (!StrategyManager.Instance.carryIncreasesIncomeForSummary())
					{
						forecolor = Color.Argb(255, 204, 146, 0);
					}
					else
					{
						forecolor = Color.Argb(255, 55, 155, 55);
					}
					break;
				case "Transfer":
					forecolor = Color.Argb(255, 204, 146, 0);
					break;
				case "Expense":
					forecolor = Color.Argb(255, 185, 55, 55);
					break;
				default:
					// Any key not listed, including income, gets green.
					forecolor = Color.Argb(255, 55, 155, 55);
					break;
			}
			return forecolor;
		}
		#endregion

		#region Utilities
		public string localisedString(string text)
		{
			return Utils.localisedString(text);
		}

		public bool optionEnabled(string key)
		{
			return Utils.optionEnabled(key);
		}

		public object getOptionValueForKey(string key, Type type)
		{
			return Utils.getOptionValueForKey(key, type);
		}

		public object getOptionValueForKey<T>(string key)
		{
			return Utils.getOptionValueForKey(key, typeof(T));
		}

		public void setOptionValueForKey(string key, object value)
		{
			Utils.setOptionValueForKey(key, value);
		}

		public void removeOptionValueForKey(string key)
		{
			Utils.removeOptionValueForKey(key);
		}

		public void logDebug(string message)
		{
			Utils.logDebug(message);
		}

		public void logInfo(string message)
		{
			Utils.logInfo(message);
		}

		public double parseDouble(string doubleString)
		{
			return Utils.parseDouble(doubleString);
		}

		public double getMainWidth()
		{
			return 320.0;
		}

		public bool isUS()
		{
			return Utils.isUS();
		}
		#endregion

		public async Task<bool> showProUpgradeAlert(string message)
		{
			// Delay(0) completes at once; the method always reports no upgrade shown.
			await Task.Delay(0);
			return false;
		}

		public async Task showAlert(string message, string type) {
			await Task.Delay(0);
		}

		public bool hasInternet()
		{
			return Utils.hasInternet();
		}

		public bool isSnapped()
		{
			return false;
		}

		public bool hasProUpgrade()
		{
			return true;
		}

		public bool isAndroid()
		{
			return true;
		}

		public bool isWindows10()
		{
			return false;
		}

		public void flagDataChanged()
		{
			SpendingTrackerApp.Instance.setDataChanged();
		}

		public bool isPinned(string key) {
			return false;
		}

		public string getPinKey(ProfileViewModel profile, string function) {
			return null;
		}

		/// <summary>
		/// The action is posted, not awaited: the returned task completes before the action runs,
		/// and with no current activity the action is dropped.
		/// </summary>
		public async Task runInUIThread(Action action) {
			if(SpendingTrackerApp.Instance.CurrentActivity != null)
				SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(new Action (() => {
					action();
				}));
		}

		public string getUUID() {
			return Utils.getUUID().ToString();
		}

		public async Task<bool> migrateV1Token() {
			await Task.Delay(0);
			return false;
		}
	}
}
