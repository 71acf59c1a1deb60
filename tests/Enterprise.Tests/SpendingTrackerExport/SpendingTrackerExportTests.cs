using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.Views;
using SpendingTracker;
using SpendingTracker.Managers;
using SpendingTracker.Utilities;
using TChart = Steema.TeeChart.TChart;
using Xunit;
using App = Enterprise.Tests.SpendingTracker.SpendingTrackerPhone;

namespace Enterprise.Tests.SpendingTrackerExport
{
    /// <summary>
    /// Spending Tracker's export (CSV, and PDF behind the pro upgrade) and reports on the Device, started from TabActivity
    /// on a new data folder.
    /// </summary>
    [Collection(Enterprise.Tests.SpendingTracker.TestApp.Collection)]
    public class SpendingTrackerExportTests
    {
        // The reports' chart on the screen: each point of a series as "label=mark" (a category), or its value (cash flow).
        static string[] Shown(int series = 0)
        {
            string[] points = null;
            AndroidHost.Host.Ui.Send(() =>
            {
                var layout = (ViewGroup)AndroidHost.Host.Top.FindViewById(Resource.Id.report_layout);
                var chart = Enumerable.Range(0, layout.ChildCount).Select(layout.GetChildAt).OfType<TChart>().Single(c => c.Visibility == ViewStates.Visible);
                var s = chart.Series[series];
                points = Enumerable.Range(0, s.Count).Select(i => s.Labels[i] != null ? s.Labels[i] + "=" + s.MarkText(i) : s.YValues[i].ToString("0.##")).ToArray();
            });
            return points;
        }

        [Fact]
        public void ExportCsv_ExpenseOnly_AmountLowestFirst_TabSeparated_FileHoldsTheRangesTransactions()
        {
            using var app = new App();
            app.Add("expense_button", 0, "12");
            app.Add("expense_button", 0, "5.5");
            app.Add("income_button", 0, "30");

            app.Run("tap tabs 1", "tap export");
            string screen = app.Run("dialog 1");
            Assert.Contains("Button export \"Export to CSV\"", screen);
            Assert.Contains("export_category \"Category: All Expense\"", app.Run("tap export_category", "dialog 1"));
            Assert.Contains("export_sort \"Sort By: Amount (Lowest First)\"", app.Run("tap export_sort", "dialog 3"));
            Assert.Contains("export_delimiter \"Separator: Tab\"", app.Run("tap export_delimiter", "dialog 1"));

            screen = app.Run("tap export");
            Assert.Contains("intent android.intent.action.SEND \"content://com.telririx.spendingtracker.fileprovider/SpendingTracker.csv\"", screen);
            string day = DateTime.Today.ToString("d");
            Assert.Equal(new[] { "Date\tCategory\tAmount\tNote", day + "\tClothes\t-5.50\t", day + "\tClothes\t-12.00\t" },
                File.ReadAllLines(Path.Combine(app.Data, "cache", "exports", "SpendingTracker.csv")));

            // a range that ends before today: no transactions
            string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            app.Run("tap start_date", "type date_picker " + yesterday, "dialog positive", "tap end_date", "type date_picker " + yesterday, "dialog positive");
            screen = app.Run("tap export");
            Assert.Contains("end_date \"To: " + DateTime.Today.AddDays(-1).ToString("d") + "\"", screen);
            Assert.Equal(new[] { "Date\tCategory\tAmount\tNote" }, File.ReadAllLines(Path.Combine(app.Data, "cache", "exports", "SpendingTracker.csv")));
        }

        // The test's own purchase of the pro upgrade ("Remove Ads"): the store answers purchased once.
        static void BuyPro(App app)
        {
            Plugin.InAppBilling.UnpaidStore.NextPurchase = id => new Plugin.InAppBilling.InAppBillingPurchase { ProductId = id, State = Plugin.InAppBilling.PurchaseState.Purchased, IsAcknowledged = false, TransactionIdentifier = "test-export" };
            app.Run("menu remove_ads", "wait 300");
            Assert.True(Utils.optionEnabled(ManagerFactory.PRO_UPGRADE));
        }

        [Fact]
        public void ExportPdf_UnpaidIsAskedToUpgrade_ProWritesTheChosenSections()
        {
            using var app = new App();
            app.Add("expense_button", 0, "12");
            app.Add("income_button", 0, "30");

            app.Run("tap tabs 1", "tap export");
            string screen = app.Run("dialog 0");
            Assert.Contains("title \"Please Upgrade\"", screen);
            Assert.DoesNotContain("export_transactions", screen);
            app.Run("dialog negative", "dialog negative");

            BuyPro(app);

            app.Run("tap export");
            screen = app.Run("dialog 0");
            Assert.Contains("Button export \"Export to PDF\"", screen);
            Assert.Contains("Switch export_charts \"Charts\" [x]", screen);
            app.Run("check export_category_totals");
            screen = app.Run("tap export");
            Assert.Contains("intent android.intent.action.SEND \"content://com.telririx.spendingtracker.fileprovider/SpendingTracker.pdf\"", screen);

            string pdf = Encoding.Latin1.GetString(File.ReadAllBytes(Path.Combine(app.Data, "cache", "exports", "SpendingTracker.pdf")));
            Assert.StartsWith("%PDF-1.4", pdf);
            Assert.EndsWith("%%EOF\n", pdf);
            Assert.Contains("/Count 3", pdf);   // transactions, charts, cash flow
            Assert.Matches(@"\(\S+  Clothes  -  \S*12\.00\) Tj", pdf);
            Assert.Matches(@"\(\S+  Salary  \S*30\.00\) Tj", pdf);
            Assert.Matches(@"\(Total  \S*18\.00\) Tj", pdf);
            Assert.Single(Regex.Matches(pdf, "Clothes"));   // no category totals
        }

        [Fact]
        public void Reports_TurnedPhone_CategoryPieAndBar_PercentOrAmount_Income_CashFlowAndItsCategoryFilterFollowTheData()
        {
            using var app = new App();
            app.Add("expense_button", 0, "15");
            app.Add("expense_button", 0, "5");
            app.Add("income_button", 0, "40");

            string screen = app.Run("rotate");
            Assert.Contains("RadioButton pie \"Pie\" [x]", screen);
            Assert.Contains("TChart \"unlicensed chart: 1 series, 1 points\"", screen);
            Assert.Equal(new[] { "Clothes=100%" }, Shown());

            app.Run("check rupee");
            Assert.Equal(new[] { "Clothes=¤20" }, Shown());
            app.Run("check bar");
            Assert.Equal(new[] { "Clothes=¤20" }, Shown());
            app.Run("check income");
            Assert.Equal(new[] { "Salary=¤40" }, Shown());

            screen = app.Run("check mode2");
            Assert.Contains("new_expense_date_bottom \"Last 12 Months\"", screen);
            Assert.Equal("40", Shown(0).Last());
            Assert.Equal("20", Shown(1).Last());
            Assert.Equal(11, Shown(1).Count(v => v == "0"));

            // the category filter (set on the transactions tab): the cash flow shows that category's line
            app.Run("rotate", "tap tabs 1", "tap filter", "dialog 4", "dialog negative");
            screen = app.Run("rotate");
            Assert.Contains("RadioButton mode2 \"Cash Flow\" [x]", screen);
            Assert.Equal("20", Shown(0).Last());
            Assert.Equal(11, Shown(0).Count(v => v == "0"));
            app.Run("rotate", "tap tabs 1", "tap filter", "dialog neutral");
        }
    
        [Fact]
        public void ExportPdf_OneCategory_OnlyItsTransactionsPage()
        {
            using var app = new App();
            app.Add("expense_button", 0, "12");
            app.Add("income_button", 0, "30");
            BuyPro(app);

            app.Run("tap tabs 1", "tap export", "dialog 0", "tap export_category", "dialog 4", "tap export");

            string pdf = Encoding.Latin1.GetString(File.ReadAllBytes(Path.Combine(app.Data, "cache", "exports", "SpendingTracker.pdf")));
            Assert.Contains("/Count 1", pdf);
            Assert.Matches(@"\(\S+  Clothes  -  \S*12\.00\) Tj", pdf);
            Assert.Matches(@"\(Total  -  \S*12\.00\) Tj", pdf);   // expense negated
            Assert.DoesNotContain("Salary", pdf);

            app.Run("tap export_category", "dialog 2", "tap export");
            pdf = Encoding.Latin1.GetString(File.ReadAllBytes(Path.Combine(app.Data, "cache", "exports", "SpendingTracker.pdf")));
            Assert.DoesNotContain("(Total  -", pdf);   // income not negated
        }
    }
}
