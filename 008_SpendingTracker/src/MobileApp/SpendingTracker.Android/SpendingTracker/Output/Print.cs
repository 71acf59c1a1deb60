/*
 * Builds a CSV text export of the transactions in a date range. It fetches and sorts them through
 * TransactionManager, optionally narrows them by a category filter, then writes a header row and
 * one row per transaction into a StringBuilder. The delimiter comes from the csv_delimiter option.
 * An Account column is added only when ProfileManager reports multiple accounts; the header and
 * each row check this separately, so both checks must agree for the columns to line up.
 */
namespace SpendingTracker.Output
{
	using System;
	using System.Text;
	using SpendingTracker.Managers;
	using SpendingTracker.Models;
	using SpendingTracker.Utilities;

	internal class CSVOutput
	{
		private void drawCSVValue(StringBuilder csv, string value, string delimiter, bool first)
		{
				// The first column of a row gets no leading delimiter, so a row never starts with
				// an empty field.
				csv.Append($"{(first ? "" : delimiter)}{value}");
		}

		private void drawCSVHeader(StringBuilder csv, string delimiter)
		{
			drawCSVValue(csv, "Date", delimiter, true);
			drawCSVValue(csv, "Category", delimiter, false);
			drawCSVValue(csv, "Amount", delimiter, false);
			drawCSVValue(csv, "Note", delimiter, false);
			if (SpendingTracker.Managers.ProfileManager.Instance.hasMultipleAccounts())
			{
				drawCSVValue(csv, "Account", delimiter, false);
			}

			endRow(csv);
		}

		private static void endRow(StringBuilder csv)
		{
			// Rows end with CRLF whatever the platform line ending is.
			csv.Append("\r\n");
		}

		public string createCSV(DateTime startDate, DateTime endDate, SpendingTracker.ViewModels.CategoryViewModel categoryFilter, TransactionManager.SortType sortType)
		{

			var transactionResult = TransactionManager.Instance.getTransactions(startDate, endDate, false, false, true);
			var r = TransactionManager.Instance.getTransactions(transactionResult, sortType);
			// Filtering is skipped for null and for the AllCategories instance. Ids -1, -2 and -3
			// select expenses, income and recurring transactions. A positive id matches that
			// category, and any other id leaves the list unfiltered.
			if (categoryFilter != null && categoryFilter != GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<SpendingTracker.ViewModels.CategoriesViewModel>().AllCategories)
			{
				if (categoryFilter.Id == -1)
				{
					r = r.FindAll(t => t.Type == "Expense");
				}
				else if (categoryFilter.Id == -2)
				{
					r = r.FindAll(t => t.Type == "Income");
				}
				else if (categoryFilter.Id == -3)
				{
					r = r.FindAll(t => t.Recurring);
				}
				else if (categoryFilter.Id > 0)
				{
					r = r.FindAll(t => t.CategoryId == categoryFilter.Id);
				}
			}

			var csv = new StringBuilder();
			// Only the exact value "tab" selects a tab; anything else, including a missing option,
			// gives a comma followed by a space.
			var delimiter = (string)SpendingTracker.Utilities.Utils.getOptionValueForKey("csv_delimiter") == "tab" ? "\t" : ", ";
			this.drawCSVHeader(csv, delimiter);

			// Uses a fixed "." separator so amounts don't follow the device locale: 12.5 is
			// written as "12.50".
			var nfi = new System.Globalization.NumberFormatInfo();
			nfi.NumberDecimalSeparator = ".";
			var negateExpense = Utils.optionEnabled("negate_expense_pref");
			foreach (var transaction in r)
			{
				this.drawCSVValue(csv, string.Format("{0:d}", transaction.Date), delimiter,  true);
				this.drawCSVValue(csv, this.stripCommasAndNewLines(SpendingTracker.Managers.CategoryManager.Instance.getCategory(transaction.CategoryId).Name, delimiter), delimiter, false);
				// With negate_expense_pref on, a 12.5 expense becomes "-12.50", while income stays
				// positive.
				this.drawCSVValue(csv, transaction.Type == "Expense" ? (transaction.Amount * (negateExpense ? -1 : 1)).ToString("0.00",nfi) : transaction.Amount.ToString("0.00",nfi), delimiter, false);
				this.drawCSVValue(csv, transaction.Note != null ? this.stripCommasAndNewLines(transaction.Note, delimiter) : "", delimiter, false);
				if (SpendingTracker.Managers.ProfileManager.Instance.hasMultipleAccounts())
				{
					this.drawCSVValue(csv, this.stripCommasAndNewLines(SpendingTracker.Managers.ProfileManager.Instance.getProfile(transaction.ProfileId).Name, delimiter), delimiter, false);
				}

				endRow(csv);
			}

			return csv.ToString();
		}

		/// <summary>
		/// Newlines become spaces so a value can't break a row. Commas are dropped only with the
		/// comma delimiter, so "a,b" becomes "ab".
		/// </summary>
		private string stripCommasAndNewLines(string value, string delimiter)
		{
			value = value.Replace("\n", " ");
			if (delimiter != ", ")
			{
				return value;
			}

			return value.Replace(",", "");
		}

	}
}
