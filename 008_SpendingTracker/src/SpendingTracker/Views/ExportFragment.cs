using System;
using System.IO;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using GalaSoft.MvvmLight.Ioc;
using SpendingTracker.Managers;
using SpendingTracker.Output;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Views
{
	// Export of the transactions between two dates (the current period by default), as CSV or PDF, shared as a file.
	public class ExportFragment : MySherlockFragment
	{
		string exportType;
		DateTime startDate, endDate;
		Button start, end;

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
			var export = new Button(Activity) { Id = Resource.Id.export, Text = exportType == "pdf" ? "Export to PDF" : "Export to CSV" };
			export.Click += (s, e) => exportTransactions();
			layout.AddView(start);
			layout.AddView(end);
			layout.AddView(export);
			showDates();
			return layout;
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
			var sortType = TransactionManager.SortType.Date_Asc;
			var categoryFilter = SimpleIoc.Default.GetInstance<CategoriesViewModel>().AllCategories;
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
