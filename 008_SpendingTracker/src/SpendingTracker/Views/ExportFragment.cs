using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using GalaSoft.MvvmLight.Ioc;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.List;
using Kotlin.Jvm.Functions;
using SpendingTracker.Managers;
using SpendingTracker.Output;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Views
{
	// Export of the transactions between two dates (the current period by default), as CSV or PDF, shared as a file.
	// Options (HelpViewModel's export help): negate expense, category filter, sort order, the CSV separator and the
	// PDF's sections, kept in the options the outputs read.
	public class ExportFragment : MySherlockFragment
	{
		static readonly string[] sortNames = { "Date (Newest First)", "Date (Oldest First)", "Amount (Highest First)", "Amount (Lowest First)", "Category (A-Z)", "Category (Z-A)" };

		string exportType;
		DateTime startDate, endDate;
		Button start, end, category, sort, delimiter;
		CategoryViewModel categoryFilter;
		TransactionManager.SortType sortType = TransactionManager.SortType.Date_Asc;

		public static ExportFragment newInstance(string exportType)
		{
			var fragment = new ExportFragment();
			var args = new Bundle();
			args.PutString("export_type", exportType);
			fragment.Arguments = args;
			return fragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			exportType = Arguments?.GetString("export_type") ?? "csv";
			startDate = StrategyManager.Instance.StartDate;
			endDate = StrategyManager.Instance.EndDate;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var layout = new LinearLayout(Activity) { Orientation = Orientation.Vertical };
			start = new Button(Activity) { Id = Resource.Id.start_date };
			end = new Button(Activity) { Id = Resource.Id.end_date };
			start.Click += (s, e) => pickDate(startDate, date => startDate = date);
			end.Click += (s, e) => pickDate(endDate, date => endDate = date);
			layout.AddView(start);
			layout.AddView(end);
			layout.AddView(optionSwitch(Resource.Id.export_negate_expense, "Negate Expense", "negate_expense_pref"));

			var categoriesViewModel = SimpleIoc.Default.GetInstance<CategoriesViewModel>();
			categoryFilter = categoriesViewModel.AllCategories;
			category = new Button(Activity) { Id = Resource.Id.export_category };
			category.Click += (s, e) =>
			{
				var categories = categoriesViewModel.FilterCategories;
				choose("Category", categories.Select(c => c.Name).ToList(), categories.IndexOf(categoryFilter), i => categoryFilter = categories[i]);
			};
			layout.AddView(category);
			sort = new Button(Activity) { Id = Resource.Id.export_sort };
			sort.Click += (s, e) => choose("Sort By", sortNames.ToList(), (int)sortType, i => sortType = (TransactionManager.SortType)i);
			layout.AddView(sort);
			if (exportType == "pdf")
			{
				layout.AddView(optionSwitch(Resource.Id.export_transactions, "Transactions", "include_transactions_pref"));
				layout.AddView(optionSwitch(Resource.Id.export_category_totals, "Category Totals", "include_cat_totals_pref"));
				layout.AddView(optionSwitch(Resource.Id.export_charts, "Charts", "include_charts_pref"));
				layout.AddView(optionSwitch(Resource.Id.export_exclude_carry_over, "Exclude Carry Over", "exclude_carry_over_pdf_pref"));
			}
			else
			{
				delimiter = new Button(Activity) { Id = Resource.Id.export_delimiter };
				delimiter.Click += (s, e) => choose("Separator", new List<string> { "Comma", "Tab" }, isTab() ? 1 : 0, i => Utils.setOptionValueForKey("csv_delimiter", i == 1 ? "tab" : "comma"));
				layout.AddView(delimiter);
			}

			var export = new Button(Activity) { Id = Resource.Id.export, Text = exportType == "pdf" ? "Export to PDF" : "Export to CSV" };
			export.Click += (s, e) => exportTransactions();
			layout.AddView(export);
			showDates();
			showOptions();
			return layout;
		}

		static bool isTab() => (string)Utils.getOptionValueForKey("csv_delimiter") == "tab";

		Switch optionSwitch(int id, string text, string option)
		{
			var view = new Switch(Activity) { Id = id, Text = text, Checked = Utils.optionEnabled(option) };
			view.CheckedChange += (s, e) => Utils.setOptionValueForKey(option, e.IsChecked);
			return view;
		}

		void choose(string title, List<string> items, int selected, Action<int> set)
		{
			var dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR).Title(null, title);
			dialog.ListItemsSingleChoice(null, Utils.toJavaStrings(items), new int[] { }, selected, false, new ChoiceCallback(i =>
			{
				set(i);
				showOptions();
			}));
			dialog.Show();
		}

		void showOptions()
		{
			category.Text = "Category: " + categoryFilter.Name;
			sort.Text = "Sort By: " + sortNames[(int)sortType];
			if (delimiter != null)
			{
				delimiter.Text = "Separator: " + (isTab() ? "Tab" : "Comma");
			}
		}

		class ChoiceCallback : Java.Lang.Object, IFunction3
		{
			readonly Action<int> chosen;

			public ChoiceCallback(Action<int> chosen)
			{
				this.chosen = chosen;
			}

			public Java.Lang.Object Invoke(Java.Lang.Object dialog, Java.Lang.Object index, Java.Lang.Object text)
			{
				chosen(((Java.Lang.Integer)index).IntValue());
				return null;
			}
		}

		void showDates()
		{
			start.Text = "From: " + startDate.ToString("d");
			end.Text = "To: " + endDate.ToString("d");
		}

		void pickDate(DateTime date, Action<DateTime> set)
		{
			new Android.App.DatePickerDialog(Activity, (s, e) =>
			{
				set(e.Date);
				showDates();
			}, date.Year, date.Month - 1, date.Day).Show();
		}

		void exportTransactions()
		{
			var folder = Path.Combine(Activity.CacheDir.AbsolutePath, "exports");
			Directory.CreateDirectory(folder);
			string file;
			if (exportType == "pdf")
			{
				file = Path.Combine(folder, "SpendingTracker.pdf");
				var pdf = new PDFOutput().createPDF(startDate, endDate, categoryFilter, sortType);
				using (var stream = File.Create(file))
				{
					pdf.WriteTo(stream);
				}
				pdf.Close();
			}
			else
			{
				file = Path.Combine(folder, "SpendingTracker.csv");
				File.WriteAllText(file, new CSVOutput().createCSV(startDate, endDate, categoryFilter, sortType));
			}

			var uri = FileProvider.GetUriForFile(Activity, Activity.PackageName + ".fileprovider", new Java.IO.File(file));
			var share = new Intent(Intent.ActionSend);
			share.SetType(exportType == "pdf" ? "application/pdf" : "text/csv");
			share.PutExtra(Intent.ExtraStream, uri);
			share.AddFlags(ActivityFlags.GrantReadUriPermission);
			StartActivity(Intent.CreateChooser(share, "Export"));
		}
	}
}
