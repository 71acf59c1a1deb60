/*
 * Builds a paged PDF report of transactions for a date range by inflating Android layouts, filling
 * them in, and drawing them onto the pages of a PdfDocument. createPDF filters and sorts the
 * transactions, then draws up to three sections in order: a transactions table or a per-type
 * summary, optional per-category totals, and optional bar and cash-flow charts. The drawing
 * helpers share the current page, the inflater and a few reusable container views. Where things
 * land is set only by cumulative translations of page.Canvas, while the local yOffset counter
 * decides when a new page is needed. drawNewPage must open a page before anything is drawn, and
 * endPage resets the canvas, adds the footer and finishes that page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics.Pdf;
using SpendingTracker.Services;
using SpendingTracker.ViewModels;
using SpendingTracker.Managers;
using SpendingTracker.Models;
using SpendingTracker.Views;
using Android.Views;
using Android.Widget;
using SpendingTracker.Utilities;
using Android.App;
using GalaSoft.MvvmLight.Ioc;
using Android.Content;
using Android.Graphics;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter;
using Android.Runtime;

namespace SpendingTracker.Output
{
    /// <summary>
    /// Holds the state of one PDF build. createPDF assigns every field before any helper runs, so
    /// the helpers are only valid while createPDF is running.
    /// </summary>
    class PDFOutput
    {
        /// <summary>
        /// The document being built. createPDF creates it, drawNewPage starts each page on it, and
        /// endPage finishes each page.
        /// </summary>
        private PdfDocument doc;
        /// <summary>
        /// The page currently being drawn. drawView always draws to this field's canvas, not to the
        /// page argument the helpers receive, so drawNewPage replacing it redirects all later
        /// drawing.
        /// </summary>
        private PdfDocument.Page page;
        /// <summary>
        /// Hosts the date-and-title header that drawNewPage draws at the top of each page, measured
        /// at most 760 by 50 pixels.
        /// </summary>
        private ViewGroup headerContainer;
        /// <summary>
        /// Hosts the page-number footer that endPage inflates onto each page.
        /// </summary>
        private ViewGroup footerContainer;
        /// <summary>
        /// Shared host for every 720-pixel-wide row and section header. Each user clears it with
        /// RemoveAllViews before inflating, so drawView(container) draws only the most recently
        /// inflated view.
        /// </summary>
        private ViewGroup container;
        private LayoutInflater inflater;
        float density;

        /// <summary>
        /// Returns a finished document. Category filter ids: -1 keeps expenses, -2 keeps income, -3
        /// keeps recurring transactions, and positive ids keep that category. Any other id on a
        /// non-AllCategories filter leaves the list unfiltered. For -3 and positive ids the
        /// document ends after the transactions section.
        /// </summary>
        public PdfDocument createPDF(DateTime startDate, DateTime endDate, CategoryViewModel categoryFilter, TransactionManager.SortType sortType)
        {
            // Init current period summary
            PeriodSummary periodSummary = TransactionManager.Instance.getPeriodSummary(startDate, endDate, true);
            // Takes all transactions of the summary and reorders them with the requested sort type
            // before any filtering, so the filters below keep that order.
            List<Transaction> transactions = periodSummary.AllTransactions;
            transactions = TransactionManager.Instance.getTransactions(transactions, sortType);
            // With the option on, only the Expense, Income and Transfer types survive, so the
            // Carry list built below ends up empty.
            if (Utils.optionEnabled("exclude_carry_over_pdf_pref"))
            {
                transactions = transactions.Where(t => t.Type == "Expense" || t.Type == "Income" || t.Type == "Transfer").ToList();
            }
            // Reference comparison against the AllCategories instance from the IoC container. Any
            // other CategoryViewModel instance counts as a filter.
            bool hasCatFilter = categoryFilter != SimpleIoc.Default.GetInstance<CategoriesViewModel>().AllCategories;
            if (hasCatFilter)
            {
                if (categoryFilter.Id == -1)
                {
                    transactions = transactions.FindAll(t => t.Type == "Expense");
                }
                else if (categoryFilter.Id == -2)
                {
                    transactions = transactions.FindAll(t => t.Type == "Income");
                }
                else if (categoryFilter.Id == -3)
                {
                    transactions = transactions.FindAll(t => t.Recurring);
                }
                else if (categoryFilter.Id > 0)
                {
                    transactions = transactions.FindAll(t => t.CategoryId == categoryFilter.Id);
                }
            }
            // Per-category totals keyed by the name later printed in each category row. They come
            // from the whole period summary, so neither the carry-over option nor the list filters
            // above affect them; only the -1 and -2 cases below narrow them.
            Dictionary<string, TransactionViewModel> expenseTransactions = periodSummary.getTransactionsAccumulatedByCategoryOfType(TransactionManager.TransactionType.Expense, SimpleIoc.Default.GetInstance<IAppService>(), true);
            Dictionary<string, TransactionViewModel> incomeTransactions = periodSummary.getTransactionsAccumulatedByCategoryOfType(TransactionManager.TransactionType.Income, SimpleIoc.Default.GetInstance<IAppService>(), true);
            // The Carry and Transfer lists are taken from the already filtered list, so they
            // respect both the carry-over option and the category filter.
            List<Transaction> carryOverTransactions = transactions.Where(t => t.Type == "Carry").ToList();
            List<Transaction> transferTransactions = transactions.Where(t => t.Type == "Transfer").ToList();

            // For -1, income totals are emptied and expense totals kept to entries of type
            // Expense; -2 is the mirror case. Recurring and single-category filters leave both
            // dictionaries as they are.
            if (hasCatFilter)
            {
                if (categoryFilter.Id == -1)
                {
                    expenseTransactions = expenseTransactions.Where(kv => kv.Value.Type == "Expense").ToDictionary(kv => kv.Key, kv => kv.Value);
                    incomeTransactions = new Dictionary<string, TransactionViewModel>();
                }
                else if (categoryFilter.Id == -2)
                {
                    expenseTransactions = new Dictionary<string, TransactionViewModel>();
                    incomeTransactions = incomeTransactions.Where(kv => kv.Value.Type == "Income").ToDictionary(kv => kv.Key, kv => kv.Value);
                }
            }

            // Key order drives both the category tables and the bar charts. Amount sorts order by
            // accumulated amount, Name_Desc reverses by key, and every other sort type falls back
            // to ascending key order.
            List<string> expenseKeys;
            List<string> incomeKeys;
            if (sortType == TransactionManager.SortType.Amount_Asc)
            {
                expenseKeys = expenseTransactions.Keys.OrderBy(k => expenseTransactions[k].Amount).ToList();
                incomeKeys = incomeTransactions.Keys.OrderBy(k => incomeTransactions[k].Amount).ToList();
            }
            else if (sortType == TransactionManager.SortType.Amount_Desc)
            {
                expenseKeys = expenseTransactions.Keys.OrderByDescending(k => expenseTransactions[k].Amount).ToList();
                incomeKeys = incomeTransactions.Keys.OrderByDescending(k => incomeTransactions[k].Amount).ToList();
            }
            else if (sortType == TransactionManager.SortType.Name_Desc)
            {
                expenseKeys = expenseTransactions.Keys.OrderByDescending(k => k).ToList();
                incomeKeys = incomeTransactions.Keys.OrderByDescending(k => k).ToList();
            }
            else
            {
                expenseKeys = expenseTransactions.Keys.OrderBy(k => k).ToList();
                incomeKeys = incomeTransactions.Keys.OrderBy(k => k).ToList();
            }

            // Init Document
            int pageNumber = 1;
            // Zero-based page index. It is passed to PageInfo and shown plus one in the footer.
            int pageCount = 0;
            // The top area is 90 plus 25 more. Each row adds 36, and a table page breaks once
            // yOffset passes 1070 on the 1150-high page. For example, after the header it is 151,
            // and row 26 brings it to 1087, so a full page holds 26 transaction rows.
            int yOffset = 90 + 25;
            doc = new PdfDocument();

            // Init Container & Inflater
            inflater = (LayoutInflater)Android.App.Application.Context.GetSystemService(Context.LayoutInflaterService);
            density = Android.App.Application.Context.Resources.DisplayMetrics.Density;
            container = new FrameLayout(Android.App.Application.Context);
            // Rows are 720 by 36, which matches the 36-pixel yOffset step. The 760-wide header and
            // footer start 20 pixels further left.
            container.LayoutParameters = new FrameLayout.LayoutParams(720, 36);
            headerContainer = new FrameLayout(Android.App.Application.Context);
            headerContainer.LayoutParameters = new FrameLayout.LayoutParams(760, 50);
            footerContainer = new FrameLayout(Android.App.Application.Context);
            footerContainer.LayoutParameters = new FrameLayout.LayoutParams(760, 32);

            // Opens page 0 and leaves the canvas origin at x = 20, y = 0 after drawing the page
            // header.
            drawNewPage("Transactions", startDate, endDate, pageCount);
            Utils.logDebug("Start Transactions");

            // Moves the origin to (40, 90) on the page. Headers draw in place, and each row helper
            // moves 36 down first, so the first row sits at y = 126.
            page.Canvas.Translate(20f, 90f);
            drawTransactionsHeader(page, "Transactions", yOffset);
            // The even = !even arguments flip before each call, so the first row gets true and the
            // rows alternate between two greys.
            bool even = false;
            yOffset += 36;
            container.RemoveAllViews();
            ViewGroup row;
            // The row is inflated after the header because drawTransactionsHeader clears the
            // container. This one row view is then reused for every transaction, and its child
            // order must match what drawTransactionRow reads.
            if (ProfileManager.Instance.hasMultipleAccounts())
            {
                row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.transaction_row_with_category_account_header, container, true)).GetChildAt(0);
            }
            else
            {
                row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.transaction_row_with_category_header, container, true)).GetChildAt(0);
            }
            // With the option on, one row is drawn per transaction; otherwise one summary row is
            // drawn per non-empty group.
            if (Utils.optionEnabled("include_transactions_pref"))
            {
                foreach (Transaction transaction in transactions)
                {
                    drawTransactionRow(page, row, transaction, yOffset, even = !even);
                    yOffset += 36;
                    // Counts rows drawn plus one, so pageNumber <= Count means at least one
                    // transaction is still left. For example, with 3 transactions it is 4 after
                    // the last row, so no empty page is opened.
                    pageNumber++;

                    if (yOffset > 1070 && (pageNumber <= transactions.Count))
                    {
                        // endPage resets the canvas matrix, so the new page starts from identity
                        // and needs the same translations as the first page.
                        endPage(page, pageCount);
                        drawNewPage("Transactions", startDate, endDate, ++pageCount);
                        yOffset = 90 + 25;
                        page.Canvas.Translate(20f, 90f);
                        drawTransactionsHeader(page, "Transactions", yOffset);
                        // The row is re-inflated because the header just replaced it in the
                        // container, and drawTransactionRow draws the container itself.
                        container.RemoveAllViews();
                        if (ProfileManager.Instance.hasMultipleAccounts())
                        {
                            row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.transaction_row_with_category_account_header, container, true)).GetChildAt(0);
                        }
                        else
                        {
                            row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.transaction_row_with_category_header, container, true)).GetChildAt(0);
                        }
                        yOffset += 36;
                    }
                }
                // drawDivider moves the canvas itself. These changes only adjust yOffset, which
                // later decides whether the category section starts on a new page.
                yOffset -= 36;
                drawDivider(page, yOffset, even = !even);
                yOffset += 10;
            }
            else
            {
                // The summary mode never breaks pages; at most four total rows plus a divider are
                // drawn. The expense sum is negated when the negate_expense_pref option is on.
                if (expenseTransactions.Count > 0)
                {
                    drawTransactionsTotalRow(page, "Expense", expenseTransactions.Values.ToList(), yOffset, even = !even, Utils.optionEnabled("negate_expense_pref"));
                    yOffset += 36;
                }
                if (incomeTransactions.Count > 0)
                {
                    drawTransactionsTotalRow(page, "Income", incomeTransactions.Values.ToList(), yOffset, even = !even, false);
                    yOffset += 36;
                }
                if (carryOverTransactions.Count > 0)
                {
                    drawTransactionsTotalRow(page, "Carry Over", carryOverTransactions, yOffset, even = !even, false);
                    yOffset += 36;
                }
                if (transferTransactions.Count > 0)
                {
                    drawTransactionsTotalRow(page, "Transfer", transferTransactions, yOffset, even = !even, false);
                    yOffset += 36;
                }
                drawDivider(page, yOffset, even = !even);
            }
            // The grand total is always drawn, 10 pixels below the divider, with rounded corners.
            drawTransactionsTotalTotal(page, transactions, expenseTransactions.Values.ToList(), hasCatFilter, yOffset, even = !even);
            yOffset += 36;
            Utils.logDebug("End Transactions");

            // Recurring and single-category reports stop here and finish the open page.
            // Expense-only and income-only reports continue into categories and charts.
            if (categoryFilter != SimpleIoc.Default.GetInstance<CategoriesViewModel>().AllCategories)
            {
                if (categoryFilter.Id == -3 || categoryFilter.Id > 0)
                {
                    endPage(page, pageCount);
                    return doc;
                }
            }

            if (Utils.optionEnabled("include_cat_totals_pref"))
            {
                Utils.logDebug("Start Categories");

                // Reset so the same look-ahead page-break test counts category keys instead of
                // transactions.
                pageNumber = 1;
                if (expenseKeys.Count > 0)
                {
                    // Past 970 there is no room for the 70-pixel gap plus a header and rows, so a
                    // new page is opened, needing the same (20, 90) shift as the first page.
                    if (yOffset > 970)
                    {
                        endPage(page, pageCount);
                        drawNewPage("Transactions", startDate, endDate, ++pageCount);
                        yOffset = 90 + 25;
                        page.Canvas.Translate(20f, 90f);
                    }
                    else
                    {
                        // The canvas origin is at the top of the 36-high grand-total row, so
                        // moving 70 leaves a 34-pixel gap below it.
                        yOffset += 70;
                        page.Canvas.Translate(0f, 70f);
                    }

                    drawCategoriesHeader(page, "Expense Categories", yOffset);
                    even = false;
                    yOffset += 36;
                    container.RemoveAllViews();
                    // The amount-only row layout is reused for every key: child 0 holds the name,
                    // child 1 the amount and child 2 the icon.
                    row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.transaction_row_amount_header, container, true)).GetChildAt(0);
                    foreach (string key in expenseKeys)
                    {
                        TransactionViewModel transaction = expenseTransactions[key];
                        drawCategoryRow(page, row, transaction, key, yOffset, even = !even);
                        yOffset += 36;
                        pageNumber++;

                        // Same rule as the transaction table: 26 rows fit per page, and no page
                        // opens after the last key.
                        if (yOffset > 1070 && (pageNumber <= expenseKeys.Count))
                        {
                            endPage(page, pageCount);
                            drawNewPage("Transactions", startDate, endDate, ++pageCount);
                            yOffset = 90 + 25;
                            page.Canvas.Translate(20f, 90f);
                            drawCategoriesHeader(page, "Expense Categories", yOffset);
                            container.RemoveAllViews();
                            row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.transaction_row_amount_header, container, true)).GetChildAt(0);
                            yOffset += 36;
                        }
                    }
                    yOffset -= 36;
                    drawDivider(page, yOffset, even = !even);
                    yOffset += 10;
                    // The total sums every value in the dictionary, after any -1 or -2 narrowing.
                    drawCategoriesTotals(page, expenseTransactions.Values.ToList(), yOffset, even = !even, true);
                    yOffset += 36;
                }

                pageNumber = 1;
                if (incomeKeys.Count > 0)
                {
                    // Same placement rule as the expense section; the origin is now at the top of
                    // the expense total row.
                    if (yOffset > 970)
                    {
                        endPage(page, pageCount);
                        drawNewPage("Transactions", startDate, endDate, ++pageCount);
                        yOffset = 90 + 25;
                        page.Canvas.Translate(20f, 90f);
                    }
                    else
                    {
                        yOffset += 70;
                        page.Canvas.Translate(0f, 70f);
                    }
                    drawCategoriesHeader(page, "Income Categories", yOffset);
                    even = false;
                    yOffset += 36;
                    container.RemoveAllViews();
                    row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.transaction_row_amount_header, container, true)).GetChildAt(0);
                    foreach (string key in incomeKeys)
                    {
                        TransactionViewModel transaction = incomeTransactions[key];
                        drawCategoryRow(page, row, transaction, key, yOffset, even = !even);
                        yOffset += 36;
                        pageNumber++;

                        if (yOffset > 1070 && (pageNumber <= incomeKeys.Count))
                        {
                            endPage(page, pageCount);
                            drawNewPage("Transactions", startDate, endDate, ++pageCount);
                            yOffset = 90 + 25;
                            page.Canvas.Translate(20f, 90f);
                            drawCategoriesHeader(page, "Income Categories", yOffset);
                            container.RemoveAllViews();
                            row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.transaction_row_amount_header, container, true)).GetChildAt(0);
                            yOffset += 36;
                        }
                    }
                    yOffset -= 36;
                    drawDivider(page, yOffset, even = !even);
                    yOffset += 10;
                    drawCategoriesTotals(page, incomeTransactions.Values.ToList(), yOffset, even = !even, false);
                    yOffset += 36;
                }

                Utils.logDebug("End Categories");
            }

            // Charts
            if (Utils.optionEnabled("include_charts_pref"))
            {
                // Charts go two per page: the first at y = 90 on a fresh page, the second 485
                // lower. Starting true makes the first chart open a new page after the tables.
                bool nextPage = true;

                Utils.logDebug("Start Charts");

                // A separate view model is configured for the PDF. Its mode, chart type and
                // category type are saved and put back before Destroy.
                ReportsViewModel reportsViewModel = new ReportsViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);
                int oldMode = (int)reportsViewModel.Mode;
                int oldChartType = reportsViewModel.ChartType;
                int oldCategoryType = reportsViewModel.CategoryType;
                // Uses the summary without the true argument and without the category filter, so
                // charts cover the whole period.
                reportsViewModel.PeriodSummary = TransactionManager.Instance.getPeriodSummary(startDate, endDate);
                reportsViewModel.Mode = 0;
                reportsViewModel.ChartType = 1;
                reportsViewModel.CategoryType = 0;

                FrameLayout chartContainer = new FrameLayout(Android.App.Application.Context);
                chartContainer.LayoutParameters = new FrameLayout.LayoutParams(720, 432);
                ReportsFragment reportsFragment = new ReportsFragment(false, false, true);
                reportsFragment.setViewModel(reportsViewModel);
                Steema.TeeChart.TChart barChart = null;

                // The offset steps by 8, so 20 expense keys give offsets 0, 8 and 16, which makes
                // three bar charts.
                int seriesPerPage = 8;
                if (expenseKeys.Count > 0)
                {
                    int count = expenseKeys.Count;
                    for (int offset = 0; offset < count; offset += seriesPerPage)
                    {
                        if (nextPage)
                        {
                            endPage(page, pageCount);
                            // The page holding the last expense chart is titled for cash flow only
                            // when no income charts follow, because only then does the cash-flow
                            // chart fall on that page.
                            string title = offset + seriesPerPage < count ? "Transactions" : Utils.localisedString(incomeKeys.Count > 0 ? "Transactions" : "Transactions & Cash Flow");
                            drawNewPage(title, startDate, endDate, ++pageCount);
                            page.Canvas.Translate(20f, 90f);
                        }
                        else
                        {
                            // The origin is at the top of the previous chart, so 485 leaves 53
                            // pixels below its 432-pixel height before this header.
                            page.Canvas.Translate(0f, 485f);
                        }
                        drawReportsHeader(page, "Expense Categories", yOffset);
                        page.Canvas.Translate(0f, 36f);
                        // The bar chart is created once, attached to chartContainer, and reused
                        // for every slice of both series.
                        if (barChart == null)
                        {
                            barChart = reportsFragment.createBarChart(Android.App.Application.Context);
                            reportsFragment.setBarChart(barChart);
                            chartContainer.AddView(barChart, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, GravityFlags.Center));
                        }
                        reportsFragment.setBarSeriesForPdf(offset);
                        try
                        {
                            // Any exception while measuring or drawing the chart is discarded; its
                            // header is already drawn and the layout continues to the next slot.
                            drawView(chartContainer, 720, 432, MeasureSpecMode.Exactly);
                        }
                        catch
                        {
                        }
                        nextPage = !nextPage;
                    }
                }
                if (incomeKeys.Count > 0)
                {
                    // If there were no expense keys, barChart is still null here and is created
                    // inside this loop.
                    reportsFragment.switchToIncomeBarChartForPdf(Android.App.Application.Context);
                    int count = incomeKeys.Count;
                    for (int offset = 0; offset < count; offset += seriesPerPage)
                    {
                        if (nextPage)
                        {
                            endPage(page, pageCount);
                            string title = offset + seriesPerPage < count ? "Transactions" : "Transactions & Cash Flow";
                            drawNewPage(title, startDate, endDate, ++pageCount);
                            page.Canvas.Translate(20f, 90f);
                        }
                        else
                        {
                            page.Canvas.Translate(0f, 485f);
                        }
                        drawReportsHeader(page, "Income Categories", yOffset);
                        page.Canvas.Translate(0f, 36f);
                        if (barChart == null)
                        {
                            barChart = reportsFragment.createBarChart(Android.App.Application.Context);
                            reportsFragment.setBarChart(barChart);
                            chartContainer.AddView(barChart, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, GravityFlags.Center));
                        }
                        reportsFragment.setBarSeriesForPdf(offset);
                        try
                        {
                            drawView(chartContainer, 720, 432, MeasureSpecMode.Exactly);
                        }
                        catch
                        {
                        }
                        nextPage = !nextPage;
                    }
                }

                // The cash-flow chart takes the free lower slot if there is one; otherwise it
                // opens a final page titled Cash Flow.
                if (nextPage)
                {
                    endPage(page, pageCount);
                    drawNewPage("Cash Flow", startDate, endDate, ++pageCount);
                    page.Canvas.Translate(20f, 90f);
                }
                else
                {
                    page.Canvas.Translate(0f, 485f);
                }
                reportsViewModel.Mode = 0;
                drawReportsHeader(page, "Cash Flow - Income vs Expense", yOffset);
                page.Canvas.Translate(0f, 36f);
                View lineChart = reportsFragment.createCashFlowChart(Android.App.Application.Context);
                // Removes the bar chart so only the line chart is measured at the full 720 by 432.
                chartContainer.RemoveAllViews();
                chartContainer.AddView(lineChart, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, GravityFlags.Center));
                try
                {
                    drawView(chartContainer, 720, 432, MeasureSpecMode.Exactly);
                }
                catch
                {
                }

                reportsViewModel.Mode = oldMode;
                reportsViewModel.ChartType = oldChartType;
                reportsViewModel.CategoryType = oldCategoryType;
                reportsViewModel.Destroy();
            }

            // Every page started by drawNewPage is finished exactly once, here or at the early
            // return.
            endPage(page, pageCount);
            return doc;
        }

        /// <summary>
        /// Draws at the current origin without moving it; callers shift 36 afterwards to put the
        /// chart below. The second text is blanked.
        /// </summary>
        private void drawReportsHeader(PdfDocument.Page page, string title, int yOffset)
        {
            container.RemoveAllViews();
            ViewGroup header = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.pdf_layout_categories_header, container, true)).GetChildAt(0);
            TextView headerTextView1 = (TextView)header.GetChildAt(0);
            TextView headerTextView2 = (TextView)header.GetChildAt(1);
            headerTextView1.Text = title;
            headerTextView2.Text = "";
            drawView(container, 720, 36, MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// Draws in place with only the title set, so the first category row's 36-pixel shift
        /// places it below this header.
        /// </summary>
        private void drawCategoriesHeader(PdfDocument.Page page, string title, int yOffset)
        {
            container.RemoveAllViews();
            ViewGroup header = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.pdf_layout_categories_header, container, true)).GetChildAt(0);
            TextView headerTextView1 = (TextView)header.GetChildAt(0);
            headerTextView1.Text = title;
            drawView(container, 720, 36, MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// Moves 36 down, fills the shared row and draws the whole container, so the row must still
        /// be the container's child.
        /// </summary>
        private void drawCategoryRow(PdfDocument.Page page, ViewGroup row, TransactionViewModel transaction, string categoryName, int yOffset, bool even)
        {
            page.Canvas.Translate(0f, 36f);

            TextView rowTextView1 = (TextView)row.GetChildAt(0);
            TextView rowTextView3 = (TextView)row.GetChildAt(1);
            // Resets to 16 px before setFontSize measures, because the reused row may still hold a
            // smaller size from the previous key.
            rowTextView3.SetTextSize(Android.Util.ComplexUnitType.Px, 16f);
            ImageView imageView = (ImageView)row.GetChildAt(2);
            if (even)
            {
                row.SetBackgroundColor(Color.Argb(255, 236, 236, 236));
            }
            else
            {
                row.SetBackgroundColor(Color.Argb(255, 242, 242, 242));
            }

            rowTextView1.Text = categoryName;
            rowTextView3.Text = getFormattedAmount(transaction.Amount, 625f, 0f, 16f, false, true, false, 85f);
            setFontSize(rowTextView3, 80);
            CategoryViewModel category = transaction.Category;
            // With no category or icon, an error with the name is sent to App Center Crashes when
            // reporting is enabled, and the icon is cleared so the reused row does not keep the
            // previous key's image.
            if (category == null || category.Icon == null)
            {
                if (Utils.crashReportingEnabled())
                {
                    Dictionary<string, string> properties = new Dictionary<string, string>();
                    properties.Add("pdf missing category", categoryName);
                    Crashes.TrackError(new Exception(), properties);
                }
                imageView.SetImageDrawable(null);
            }
            else
            {
                String res = "drawable/" + Utils.iconImageName(category.Icon);
                // Looks up the drawable by name in the app package.
                int imageId = Android.App.Application.Context.Resources.GetIdentifier(res, null, Android.App.Application.Context.PackageName);
                imageView.SetImageResource(imageId);
            }

            drawView(container, 720, 36, MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// Moves 10 below the divider strip and inflates a fresh categories_row layout. Child 2
        /// gets the sum of all amounts, shrunk to fit 150 pixels.
        /// </summary>
        private void drawCategoriesTotals(PdfDocument.Page page, List<TransactionViewModel> transactions, int yOffset, bool even, bool expense)
        {
            page.Canvas.Translate(0f, 10f);
            container.RemoveAllViews();
            ViewGroup row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.pdf_layout_categories_row, container, true)).GetChildAt(0);
            TextView rowTextView = (TextView)row.GetChildAt(2);
            if (even)
            {
                row.SetBackgroundResource(Resource.Drawable.transaction_selected_off);
            }
            else
            {
                row.SetBackgroundResource(Resource.Drawable.transaction_selected_on);
            }
            double amount = transactions.Sum(t => t.Amount);
            rowTextView.Text = getFormattedAmount(amount, 625f, 0f, 17f, false, true, true, 140f);
            setFontSize(rowTextView, 150);
            drawView(container, 720, 36, MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// Picks the header variant that matches the row layout used by createPDF: no-transactions,
        /// with-account, or plain. It draws in place without moving the canvas.
        /// </summary>
        private void drawTransactionsHeader(PdfDocument.Page page, string title, int yOffset)
        {
            container.RemoveAllViews();
            if (!Utils.optionEnabled("include_transactions_pref"))
            {
                inflater.Inflate(Resource.Layout.pdf_layout_transactions_header_no_transactions, container, true);
            }
            else if (ProfileManager.Instance.hasMultipleAccounts())
            {
                inflater.Inflate(Resource.Layout.pdf_layout_transactions_header_with_account, container, true);
            }
            else
            {
                inflater.Inflate(Resource.Layout.pdf_layout_transactions_header, container, true);
            }
            drawView(container, 720, 36, MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// Moves 36 down and fills the reused row. The child indices shift with the account column:
        /// with accounts, 0 is the date, 1 the category, 2 the account, 3 the note, 4 the sign, 5
        /// the amount and 6 the icon; without accounts, the icon is at 5.
        /// </summary>
        private void drawTransactionRow(PdfDocument.Page page, ViewGroup row, Transaction transaction, int yOffset, bool even)
        {
            page.Canvas.Translate(0f, 36f);
            bool hasMultipleAccount = ProfileManager.Instance.hasMultipleAccounts();

            int count = 0;
            TextView rowTextView1 = (TextView)row.GetChildAt(count++);
            TextView rowTextView2 = (TextView)row.GetChildAt(count++);
            rowTextView2.SetTextSize(Android.Util.ComplexUnitType.Px, 16f);
            TextView rowTextView3 = null;
            if (hasMultipleAccount)
            {
                rowTextView3 = (TextView)row.GetChildAt(count++);
                rowTextView3.SetTextSize(Android.Util.ComplexUnitType.Px, 16f);
            }
            TextView rowTextView4 = (TextView)row.GetChildAt(count++);
            rowTextView4.SetTextSize(Android.Util.ComplexUnitType.Px, 16f);
            TextView rowTextView5 = (TextView)row.GetChildAt(count++);
            TextView rowTextView6 = (TextView)row.GetChildAt(count++);
            rowTextView6.SetTextSize(Android.Util.ComplexUnitType.Px, 16f);
            ImageView imageView = (ImageView)row.GetChildAt(count++);

            if (even)
            {
                row.SetBackgroundColor(Color.Argb(255, 236, 236, 236));
            }
            else
            {
                row.SetBackgroundColor(Color.Argb(255, 242, 242, 242));
            }

            rowTextView1.Text = DateUtils.getDateForExport(transaction.Date);
            // Assigns the looked-up category onto the transaction object itself, so the caller's
            // list is changed too.
            transaction.Category = CategoryManager.Instance.getCategory(transaction.CategoryId);
            if (transaction.Category != null)
            {
                rowTextView2.Text = transaction.Category.Name;
                setFontSize(rowTextView2, 130);
            }
            else
            {
                rowTextView2.Text = "";
            }
            if (hasMultipleAccount)
            {
                // A transaction with no ProfileId is shown under the default profile's name.
                string accountName = transaction.ProfileId != null ? ProfileManager.Instance.getProfile(transaction.ProfileId).Name : ProfileManager.Instance.DefaultProfile.Name;
                rowTextView3.Text = accountName;
                setFontSize(rowTextView3, 100);
            }
            rowTextView4.Text = transaction.Note != null ? transaction.Note : "";
            // Without the account column, the note gets its 100 pixels, widening from 197 to 297.
            setFontSize(rowTextView4, hasMultipleAccount ? 197 : 297);
            if (transaction.Category != null)
            {
                // The amount is printed unsigned; the minus goes into its own column below.
                double amount = transaction.Amount;
                if (amount < 0d)
                {
                    amount *= -1;
                }
                // For an expense category with the negate option on, positive amounts above 0.001
                // get a minus: 25.00 shows as "-" and 25.00. Otherwise only amounts below -0.001
                // do. Values within ±0.001 never show a sign.
                bool negate = (transaction.Category.isExpense() && Utils.optionEnabled("negate_expense_pref")) ? transaction.Amount > 0.001 : transaction.Amount < -0.001;
                rowTextView5.Text = negate ? "-" : "";
                rowTextView6.Text = getFormattedAmount(amount, 625f, 0f, 16f, negate, true, false, 85f);
                setFontSize(rowTextView6, 80);
                String res = "drawable/" + Utils.iconImageName(transaction.Category.Icon);
                int imageId = Android.App.Application.Context.Resources.GetIdentifier(res, null, Android.App.Application.Context.PackageName);
                imageView.SetImageResource(imageId);
            }
            else
            {
                bool negate = transaction.Amount < -0.001;
                rowTextView5.Text = negate ? "-" : "";
                rowTextView6.Text = getFormattedAmount(Math.Abs(transaction.Amount), 625f, 0f, 16f, negate, true, false, 85f);
                setFontSize(rowTextView6, 80);
                // Clears the icon so the reused row does not show the previous transaction's
                // image.
                imageView.SetImageDrawable(null);
            }
            drawView(container, 720, 36, MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// Moves 36 down and draws a square-cornered total of the view-model amounts, negated when
        /// asked.
        /// </summary>
        private void drawTransactionsTotalRow(PdfDocument.Page page, string header, List<TransactionViewModel> transactions, int yOffset, bool even, bool negate)
        {
            page.Canvas.Translate(0f, 36f);

            double amount = negate ? -transactions.Sum(t => t.Amount) : transactions.Sum(t => t.Amount);
            drawTransactionsTotal(page, header, amount, yOffset, even, false);
        }

        /// <summary>
        /// Same as the overload above, but for raw transactions such as the Carry and Transfer
        /// groups.
        /// </summary>
        private void drawTransactionsTotalRow(PdfDocument.Page page, string header, List<Transaction> transactions, int yOffset, bool even, bool negate)
        {
            page.Canvas.Translate(0f, 36f);

            double amount = negate ? -transactions.Sum(t => t.Amount) : transactions.Sum(t => t.Amount);
            drawTransactionsTotal(page, header, amount, yOffset, even, false);
        }

        /// <summary>
        /// Moves 10 below the divider. With a filter and the negate option on, Expense-type amounts
        /// are flipped one by one.
        /// </summary>
        private void drawTransactionsTotalTotal(PdfDocument.Page page, List<Transaction> transactions, List<TransactionViewModel> expenseTransactions, bool hasCatFilter, int yOffset, bool even)
        {
            page.Canvas.Translate(0f, 10f);
            double amount = 0;
            if (hasCatFilter)
            {
                amount = Utils.optionEnabled("negate_expense_pref") ? transactions.Sum(t => t.Type == "Expense" ? -t.Amount : t.Amount) : transactions.Sum(t => t.Amount);
            }
            else
            {
                // Without a filter, the accumulated expense totals are subtracted twice. For
                // example, a list summing to 1000 with 400 of expense totals gives 1000 - 800 =
                // 200.
                amount = Utils.optionEnabled("negate_expense_pref") ? (transactions.Sum(t => t.Amount) - (expenseTransactions.Sum(t => t.Amount) * 2)) : transactions.Sum(t => t.Amount);
            }
            drawTransactionsTotal(page, "Total", amount, yOffset, even, true);
        }

        /// <summary>
        /// Inflates a fresh categories_row layout: child 0 gets the label, child 1 the minus sign
        /// and child 2 the unsigned amount.
        /// </summary>
        private void drawTransactionsTotal(PdfDocument.Page page, string headerText, double amount, int yOffset, bool even, bool roundOff)
        {
            container.RemoveAllViews();
            ViewGroup row = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.pdf_layout_categories_row, container, true)).GetChildAt(0);
            TextView headerTextView = (TextView)row.GetChildAt(0);
            TextView headerTextView2 = (TextView)row.GetChildAt(1);
            TextView headerTextView3 = (TextView)row.GetChildAt(2);
            if (even)
            {
                row.SetBackgroundResource(Resource.Drawable.transaction_selected_off);
            }
            else
            {
                row.SetBackgroundResource(Resource.Drawable.transaction_selected_on);
            }
            // Mutate gives this row its own copy of the drawable state, so changing the corner
            // radius does not alter the shared resource. The resource must be a StateListDrawable
            // whose first state is a GradientDrawable.
            var background = (Android.Graphics.Drawables.StateListDrawable)row.Background.Mutate();
            if (!roundOff)
            {
                var shape = (Android.Graphics.Drawables.GradientDrawable)background.GetStateDrawable(0);
                shape.SetCornerRadius(0f);
            }

            headerTextView.Text = headerText;
            headerTextView2.Text = amount < 0 ? "-" : "";
            if (amount < 0)
            {
                amount *= -1;
            }
            headerTextView3.Text = getFormattedAmount(amount, 625f, 0f, 17f, false, true, true, 140f);
            setFontSize(headerTextView3, 150);
            drawView(container, 720, 36, MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// The result depends only on amount, dynamicDecimals and currencyInfo. Currency format C2
        /// is used, and when the currency has two decimals and the amount's absolute value is
        /// 100000 or more, the last three characters are cut, so $123,456.78 becomes $123,456.
        /// </summary>
        private string getFormattedAmount(double amount, float x, float y, float fontSize, bool negate, bool dynamicDecimals, bool bold, float maxWidth)
        {
            string formattedAmount = string.Format(SpendingTrackerApp.currencyInfo, "{0:C2}", amount);
            int decimalDigits = SpendingTrackerApp.currencyInfo.CurrencyDecimalDigits;
            if (dynamicDecimals && decimalDigits == 2)
            {
                if (amount <= -100000d || amount >= 100000d)
                {
                    formattedAmount = formattedAmount.Substring(0, formattedAmount.Length - 3);
                }
            }
            return formattedAmount;
        }

        /// <summary>
        /// Moves 36 down and draws a 720 by 10 strip in the next alternating grey, closing the
        /// table visually.
        /// </summary>
        private void drawDivider(PdfDocument.Page page, float y, bool even)
        {
            page.Canvas.Translate(0f, 36f);
            View row = new View(Android.App.Application.Context);
            row.LayoutParameters = new ViewGroup.LayoutParams(720, 10);
            if (even)
            {
                row.SetBackgroundColor(Color.Argb(255, 236, 236, 236));
            }
            else
            {
                row.SetBackgroundColor(Color.Argb(255, 242, 242, 242));
            }

            drawView(row, 720, 10, MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// Starts an 800 by 1150 page and shifts 20 across. The header shows one date when the
        /// whole days between start and end are 0 (TimeSpan.Days truncates), otherwise a range.
        /// </summary>
        private void drawNewPage(string title, DateTime startDate, DateTime endDate, int pageNumber)
        {
            var pageInfo = new PdfDocument.PageInfo.Builder(800, 1150, pageNumber).Create();
            page = doc.StartPage(pageInfo);
            page.Canvas.Translate(20f, 0f);

            headerContainer.RemoveAllViews();
            ViewGroup header = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.pdf_layout_page_header, headerContainer, true)).GetChildAt(0);
            TextView headerTextView1 = (TextView)header.GetChildAt(0);
            TextView headerTextView2 = (TextView)header.GetChildAt(1);
            string date;
            if ((endDate-startDate).Days == 0) {
                date = DateUtils.getDateForExport(startDate);
            } else {
                date = DateUtils.getDateForExport(startDate)+" - "+DateUtils.getDateForExport(endDate);
            }
            headerTextView1.Text = date;
            headerTextView2.Text = title;

            drawView(headerContainer, 760, 50, MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// Replacing the matrix drops every earlier translation, so the footer lands at (20, 1122)
        /// on any page. Android's PdfDocument allows only one open page, so this must run before
        /// each new page is started.
        /// </summary>
        private void endPage(PdfDocument.Page page, int pageNumber)
        {
            // Page Number
            page.Canvas.Matrix = new Matrix();
            page.Canvas.Translate(20f, 800 + 322);
            footerContainer.RemoveAllViews();
            ViewGroup pageNumberRow = (ViewGroup)((ViewGroup)inflater.Inflate(Resource.Layout.pdf_layout_page_number, footerContainer, true)).GetChildAt(0);
            TextView pageNumberTextView = (TextView)pageNumberRow.GetChildAt(1);
            pageNumberTextView.Text = "Page" + " " + (pageNumber + 1);
            drawView(footerContainer, 760, 50, MeasureSpecMode.AtMost);

            doc.FinishPage(page);
        }

        /// <summary>
        /// Steps the text down to 14, 12 and then 11 px until its measured right edge fits maxWidth
        /// pixels. The first check uses the view's current size, and 11 px is kept without
        /// measuring.
        /// </summary>
        private void setFontSize(TextView textView, int maxWidth)
        {
            Rect bounds = new Rect();
            textView.Paint.GetTextBounds(textView.Text, 0, textView.Text.Length, bounds);
            if (bounds.Right <= maxWidth)
            {
                textView.SetTextSize(Android.Util.ComplexUnitType.Px, 16f);
            }
            else
            {
                textView.SetTextSize(Android.Util.ComplexUnitType.Px, 14f);
                textView.Paint.GetTextBounds(textView.Text, 0, textView.Text.Length, bounds);
                if (bounds.Right > maxWidth)
                {
                    textView.SetTextSize(Android.Util.ComplexUnitType.Px, 12f);
                    textView.Paint.GetTextBounds(textView.Text, 0, textView.Text.Length, bounds);
                    if (bounds.Right > maxWidth)
                    {
                        textView.SetTextSize(Android.Util.ComplexUnitType.Px, 11f);
                    }
                }
            }
        }

        /// <summary>
        /// Measures with the given spec in both directions, lays out at (0, 0) and draws onto the
        /// current page at the canvas's accumulated translation. AtMost lets rows shrink to their
        /// content, while Exactly forces charts to their full size.
        /// </summary>
        private void drawView(View view, int width, int height, MeasureSpecMode measureMode)
        {
            view.Measure(View.MeasureSpec.MakeMeasureSpec(width, measureMode), View.MeasureSpec.MakeMeasureSpec(height, measureMode));
            view.Layout(0, 0, view.MeasuredWidth, view.MeasuredHeight);
            view.Draw(page.Canvas);
        }
    }
}
