/*
 * Drives the home-screen app widget. The provider answers system widget broadcasts by scheduling
 * background work, and the worker builds each widget's RemoteViews from per-widget options and the
 * current spending summary. Per-widget settings are stored as options keyed by the widget id plus
 * a suffix: account, show summary, show add buttons and transparency. The provider deletes these
 * options when widgets are removed and moves them to new ids on restore. An account of 0 means
 * unconfigured, -1 means the all-accounts profile and -2 means a plain title with no figures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Appwidget;
using Android.Widget;
using Android.Graphics;
using Android.Util;
using Android.OS;
using Android.Views;
using Android.Content.Res;

using SpendingTracker.ViewModels;
using SpendingTracker.Managers;
using SpendingTracker.Models;
using SpendingTracker.Utilities;
using SpendingTracker.Services;
using SpendingTracker.Views;
using Google.Android.Material.Button;
using AndroidX.Core.Content;
using GalaSoft.MvvmLight.Ioc;
using Google.Common.Util.Concurrent;
using AndroidX.Work;
using AndroidX.Concurrent.Futures;

namespace SpendingTracker.Widget
{
	/// <summary>
	/// Register fixes the Java-side class name. The other attributes declare this class to Android
	/// as an exported receiver for APPWIDGET_UPDATE, with its provider metadata taken from the
	/// widget XML resource.
	/// </summary>
	[Android.Runtime.Register("com.telririx.spendingtracker.Widget")]
	[BroadcastReceiver(Label="Spending Tracker", Exported=true)]
	[IntentFilter(new string[]{ "android.appwidget.action.APPWIDGET_UPDATE" })]
	[MetaData("android.appwidget.provider", Resource="@xml/widget")]
	public class Widget : AppWidgetProvider
	{
		// Draws nothing here and passes all ids to BackgroundWorkManager. WidgetService reads its
		// ids from its input data under the appWidgetIds key.
		public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
			BackgroundWorkManager.Instance.scheduleWidgetService(context, appWidgetIds);
		}

		public override void OnDeleted(Context context, int[] appWidgetIds)
		{
			base.OnDeleted(context, appWidgetIds);
			// Removes all four per-widget options so that a deleted id leaves no settings behind.
			foreach (int appWidgetId in appWidgetIds)
			{
				Utils.removeOptionValueForKey(appWidgetId.ToString() + "widget_account");
				Utils.removeOptionValueForKey(appWidgetId.ToString() + "widget_show_summary");
				Utils.removeOptionValueForKey(appWidgetId.ToString() + "widget_show_add_buttons");
				Utils.removeOptionValueForKey(appWidgetId.ToString() + "widget_transparency");
			}
		}

		public override void OnDisabled(Context context)
		{
			base.OnDisabled(context);
		}

		public override void OnEnabled(Context context)
		{
			base.OnEnabled(context);
		}

		public override void OnRestored(Context context, int[] oldWidgetIds, int[] newWidgetIds)
		{
			base.OnRestored(context, oldWidgetIds, newWidgetIds);
			// Old and new ids are paired by position, so oldWidgetIds[i] is carried over to
			// newWidgetIds[i].
			for (int i = 0; i < oldWidgetIds.Length; i++)
            {
				int account = (int)Utils.getOptionValueForKey(oldWidgetIds[i].ToString() + "widget_account", typeof(int));
				bool show_summary = Utils.optionEnabled(oldWidgetIds[i].ToString() + "widget_show_summary");
				bool show_add_buttons = Utils.optionEnabled(oldWidgetIds[i].ToString() + "widget_show_add_buttons");
				int transparency = (int)Utils.getOptionValueForKey(oldWidgetIds[i].ToString() + "widget_transparency", typeof(int));
				// Only configured widgets (account not 0) are migrated. The settings are written
				// under the new id before the old keys are removed, and an old id with account 0
				// is left untouched.
				if (account != 0)
                {
                    Utils.setOptionValueForKey(newWidgetIds[i].ToString() + "widget_account", account);
                    Utils.setOptionValueForKey(newWidgetIds[i].ToString() + "widget_show_summary", show_summary);
                    Utils.setOptionValueForKey(newWidgetIds[i].ToString() + "widget_show_add_buttons", show_add_buttons);
                    Utils.setOptionValueForKey(newWidgetIds[i].ToString() + "widget_transparency", transparency);
					Utils.removeOptionValueForKey(oldWidgetIds[i].ToString() + "widget_account");
					Utils.removeOptionValueForKey(oldWidgetIds[i].ToString() + "widget_show_summary");
					Utils.removeOptionValueForKey(oldWidgetIds[i].ToString() + "widget_show_add_buttons");
					Utils.removeOptionValueForKey(oldWidgetIds[i].ToString() + "widget_transparency");
				}
			}
		}

		// Switches the app to the account a widget is set to, and ignores widget id 0. If the app
		// is not yet initialised, a background task polls every 100 ms and gives up when the
		// counter reaches 8000, which is after 79 waits.
		public static void checkForWidgetAccountChange(int widgetId)
        {
            if (widgetId != 0)
            {
				if (SpendingTrackerApp.Instance.Initialised)
				{
					switchAccount(widgetId);
				}
				else
                {
					Task.Run(async () =>
					{
						long wait = 0;
						while (!SpendingTrackerApp.Instance.Initialised)
						{
							wait += 100;
							if (wait >= 8000)
							{
								Utils.logDebug("App failed to initialise, abandoning account switch");
								return;
							}
							await Task.Delay(100);
						}
						switchAccount(widgetId);
					});
				}
            }
        }

		// Account -1 maps to the all-accounts profile and any other non-zero value to that profile
		// id. The profiles view model filter is changed only when switchProfile reports that a
		// switch happened.
		private static void switchAccount(int widgetId)
		{
			int account = (int)Utils.getOptionValueForKey(widgetId.ToString() + "widget_account", typeof(int));
			if (account != 0)
			{
				Profile newProfile = account == -1 ? ProfileManager.Instance.AllAccountsProfile : ProfileManager.Instance.getProfile(account);
				bool switched = ProfileManager.Instance.switchProfile(newProfile);
				if (switched)
                {
					ProfilesViewModel profilesViewModel = SimpleIoc.Default.GetInstance<ProfilesViewModel>();
					profilesViewModel.setFilter(newProfile);
				}
			}
		}
	}

	/// <summary>
	/// WorkManager worker that bridges async Task code to a ListenableFuture. StartWork wraps the
	/// worker through CallbackToFutureAdapter, which calls AttachCompleter, and the completer is
	/// set with DoWork's result when the background task ends.
	/// </summary>
	public class WidgetService : ListenableWorker, CallbackToFutureAdapter.IResolver
    {
		public const string TAG = "WidgetWorker";

		public WidgetService(Context context, WorkerParameters workerParams) : base(context, workerParams) { }

		public override IListenableFuture StartWork()
		{
			return CallbackToFutureAdapter.GetFuture(this);
		}

		public Java.Lang.Object AttachCompleter(CallbackToFutureAdapter.Completer completer)
		{
			_ = Task.Run(async () => completer.Set(await DoWork()));
			// The adapter uses the returned object only as a debug label for the future.
			return TAG;
		}
		
		public async Task<Result> DoWork()
		{
			Utils.logDebug("WidgetService running from Worker in " + (Utils.isUIThread() ? "UI thread" : "non UI thread"));
			await runService();
			// Reports success even when runService gave up or caught an error, so WorkManager does
			// not retry the work.
			return Result.InvokeSuccess();
		}
		
		#region Implementation

		private async Task runService()
		{
			try
			{
				// Waits for initialisation in 100 ms steps for up to 30 seconds, a much longer
				// limit than the account switch uses.
				long wait = 0;
				while (!SpendingTrackerApp.Instance.Initialised)
				{
					wait += 100;
					if (wait >= 30000)
                    {
						Utils.logDebug("App failed to initialise, abandoning widget update");
						return;
					}
					await Task.Delay(100);
				}

				int[] ids = InputData.GetIntArray("appWidgetIds");
				foreach (int id in ids)
				{
					RemoteViews updateViews = buildUpdate(Application.Context, id);
					AppWidgetManager appWidgetManager = AppWidgetManager.GetInstance(Application.Context);
                    appWidgetManager.UpdateAppWidget(id, updateViews);
				}
			}
			catch (System.Exception e)
            {
				Utils.logDebug($"Error with widget update: {e.ToString()}");
            }
		}

		public RemoteViews buildUpdate(Context context, int widgetId)
		{
			int account = (int)Utils.getOptionValueForKey(widgetId.ToString() + "widget_account", typeof(int));
			int transparency = (int)Utils.getOptionValueForKey(widgetId.ToString() + "widget_transparency", typeof(int));
			bool show_summary = Utils.optionEnabled(widgetId.ToString() + "widget_show_summary");
			bool show_add_buttons = Utils.optionEnabled(widgetId.ToString() + "widget_show_add_buttons");
			// The no-add-buttons layout is the transparent-background variant, so this flag is
			// simply the negation of show_add_buttons.
			bool transparent_background = !show_add_buttons;
			RemoteViews updateViews = new RemoteViews(context.PackageName, transparent_background ? Resource.Layout.widget_layout_no_add : Resource.Layout.widget_layout);

			// Both labels are blanked first, so an unconfigured widget (account 0) shows empty
			// text.
			updateViews.SetTextViewText(Resource.Id.period_label, "");
			updateViews.SetTextViewText(Resource.Id.amount, "");

			if (account != 0)
			{
				IAppService appService = ViewModelLocator.AppService;
				if (account == -2)
				{
					updateViews.SetTextViewText(Resource.Id.period_label, "Spending Tracker");
					updateViews.SetTextViewText(Resource.Id.amount, "");
				}
				else
				{
					// The all-accounts option needs more than one account, and a specific account
					// must still exist. Otherwise the widget shows an error and returns early,
					// with no click handlers attached.
					if ((account == -1 && !ProfileManager.Instance.hasMultipleAccounts()) ||
						(account != -1 && !ProfileManager.Instance.hasProfile(account)))
					{
						updateViews.SetViewVisibility(Resource.Id.add_transaction_buttons, ViewStates.Gone);
						updateViews.SetViewVisibility(Resource.Id.summary_transparent_background, ViewStates.Gone);
						updateViews.SetTextViewText(Resource.Id.period_label, "Account is invalid, please delete widget");
						updateViews.SetTextViewText(Resource.Id.amount, "");
						return updateViews;
					}

					Profile profile = account == -1 ? ProfileManager.Instance.AllAccountsProfile : ProfileManager.Instance.getProfile(account);
					Strategy strategy = StrategyManager.Instance.getStrategy(profile);
					// datePeriod[0] and datePeriod[1] are the start and end of the range that the
					// summary below covers.
					List<DateTime> datePeriod = DateUtils.getDateRange(0, DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency), strategy.MonthStartDay, strategy.WeekStartDay, false);
					TransactionManager.Instance.getTransactions(datePeriod[0], datePeriod[1], false);
					PeriodSummary summary = TransactionManager.Instance.getDBPeriodSummaryFrom(datePeriod[0], datePeriod[1], profile, 0, true, false);

					if (transparent_background)
					{
						updateViews.SetTextViewText(Resource.Id.colouredCircle, profile.Name);
						updateViews.SetTextViewText(Resource.Id.period_label, DateUtils.getDateRangeForDisplay(datePeriod, DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency)));
					}
					else
					{
						// With the summary on, the label reads as the range text, then " ~ ", then
						// the profile name. With it off, only the name is shown.
						string periodDescription = show_summary ? DateUtils.getDateRangeForDisplay(datePeriod, DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency)) + " ~ " + profile.Name : profile.Name;
						updateViews.SetTextViewText(Resource.Id.period_label, periodDescription);
					}
					IFormatProvider currencyFormatter = appService.getSignedCurrencyFormatter();
					// Positive balances get an explicit plus sign in front of the formatted
					// amount, while zero and negative balances are formatted as they are.
					string balanceString = summary.Balance > 0 ? "+" + String.Format(currencyFormatter, "{0:C2}", summary.Balance) : String.Format(currencyFormatter, "{0:C2}", summary.Balance);
					updateViews.SetTextViewText(Resource.Id.amount, show_summary ? balanceString : "");
					if (transparent_background)
					{
						updateViews.SetTextViewText(Resource.Id.incomeLabel, summary.IncomeLabel);
						updateViews.SetTextViewText(Resource.Id.expenseValue, String.Format(appService.getCurrencyFormatter(), "{0:C2}", summary.Expense));
						// In budget mode the income slot shows the budget instead of the income.
						updateViews.SetTextViewText(Resource.Id.incomeValue, summary.BudgetMode ? String.Format(appService.getCurrencyFormatter(), "{0:C2}", summary.Budget) : String.Format(appService.getCurrencyFormatter(), "{0:C2}", summary.Income));
					}
				}

				updateViews.SetViewVisibility(Resource.Id.add_transaction_buttons, show_add_buttons ? ViewStates.Visible : ViewStates.Gone);
				updateViews.SetViewVisibility(Resource.Id.summary_transparent_background, show_add_buttons ? ViewStates.Gone : ViewStates.Visible);
				// setImageAlpha is called by name on the background view and takes 0 to 255, so a
				// transparency of 0 gives full opacity and 55 gives alpha 200.
				if ((int)Build.VERSION.SdkInt >= 16)
				{
					updateViews.SetInt(Resource.Id.widget_background, "setImageAlpha", 255 - transparency);
				}
				if (transparent_background)
				{
					Intent showIntent = new Intent(Application.Context, typeof(TabActivity));
					showIntent.SetFlags(ActivityFlags.ClearTop);
					showIntent.PutExtra("appWidgetId", widgetId);
					// Using the widget id as the request code gives each widget its own
					// PendingIntent. With UpdateCurrent, an existing matching one has its extras
					// replaced.
					PendingIntent pendingIntent = PendingIntent.GetActivity(base.ApplicationContext, widgetId, showIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
					updateViews.SetOnClickPendingIntent(Resource.Id.widget_container, pendingIntent);
				}
				else
				{
					Intent showIntent = new Intent(Application.Context, typeof(TabActivity));
					showIntent.SetFlags(ActivityFlags.ClearTop);
					// The -2 title widget opens the app without a widget id.
					if (account != -2)
					{
						showIntent.PutExtra("appWidgetId", widgetId);
					}
					PendingIntent pendingIntent = PendingIntent.GetActivity(base.ApplicationContext, widgetId, showIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
					updateViews.SetOnClickPendingIntent(Resource.Id.period_layout, pendingIntent);

					Intent addExpenseIntent = new Intent(Application.Context, typeof(TransactionActivity));
					addExpenseIntent.SetFlags(ActivityFlags.ClearTop);
					addExpenseIntent.PutExtra("transaction_type", "expense");
					if (account != -2)
					{
						addExpenseIntent.PutExtra("appWidgetId", widgetId);
					}
					// The offsets keep one widget's three request codes apart: for widget 5 they
					// are 5, 1000004 and 2000003.
					pendingIntent = PendingIntent.GetActivity(base.ApplicationContext, widgetId + 999999, addExpenseIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
					updateViews.SetOnClickPendingIntent(Resource.Id.btnAddExpense, pendingIntent);

					Intent addIncomeIntent = new Intent(Application.Context, typeof(TransactionActivity));
					addIncomeIntent.SetFlags(ActivityFlags.ClearTop);
					addIncomeIntent.PutExtra("transaction_type", "income");
					if (account != -2)
					{
						addIncomeIntent.PutExtra("appWidgetId", widgetId);
					}
					pendingIntent = PendingIntent.GetActivity(base.ApplicationContext, widgetId + 1999998, addIncomeIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
					updateViews.SetOnClickPendingIntent(Resource.Id.btnAddIncome, pendingIntent);
				}
			}
			// Account 0 arrives here with blank labels, no click handlers and no visibility or
			// alpha changes.
			return updateViews;
		}
		#endregion
	}
}
