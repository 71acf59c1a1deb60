/*
 * Loads the milk report and turns it into pager items: an optional summary page followed by one
 * page per shift record, each numbered with its position and the page count. Shift totals and
 * weekly averages are summed across all records first, because every record page is scaled against
 * those sums.
 */
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Models;
using GALSAZA.Core.Services.Web_Access;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels.Fragments.Milk;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALSAZA.Core.ViewModels.Fragments
{
    public class MilkViewModel : BaseViewModel
	{
		public string Title => LocalSettings.GetTranslation("Milk", "Milk");
		public MilkRecords MilkData;
		public List<BaseMilkItemViewModel> MilkItems;
		public double TotleAllShift;
		public double TotleAllWeeklyAvg;


		/// <summary>
		/// Resets the items and totals on every call, so a missing response leaves an empty list
		/// and zero totals.
		/// </summary>
		public async Task GetData()
		{
			var data = await MilkWebAccressManager.GetInstance().GetMilk();
			MilkData = data?.Data;
			MilkItems = new List<BaseMilkItemViewModel>();
			TotleAllShift = 0;
			TotleAllWeeklyAvg = 0;
			if (MilkData != null)
			{
				foreach (var item in MilkData.records)
				{
					TotleAllShift += item.shiftTotalMilk;
					TotleAllWeeklyAvg += item.shiftTotalMilkWeeklyAverage;
				}
				// Example: three records with a summary give four pages, the summary at 0 and the
				// records at 1 to 3; without a summary there are three pages, numbered 0 to 2.
				int totalPages = MilkData.Summary == null ? (MilkData.records.Count) : (MilkData.records.Count + 1);
				int currentPage = 0;

				if (MilkData.Summary != null)
				{
					var summaryItem = new MilkSummaryViewModel
					{
						CurrentPage = currentPage++,
						NumPages = totalPages,
						TotalCows = MilkData.Summary.CowsTotal,
						HourDropValue = Math.Round(MilkData.Summary.AverageMilkPerCow, 1),
						DaysDropValue = Math.Round(MilkData.Summary.WeeklyAverageMilkPerCow, 1),
						BarTopValue = Math.Round(MilkData.Summary.TotalMilk24Hours, 1),
						BarBottomValue = Math.Round(MilkData.Summary.WeeklyAverageMilk24Hours, 1)
				};

					// Both of the summary's bars are passed the larger of its two rounded values
					// as their scale.
					double max = summaryItem.BarTopValue > summaryItem.BarBottomValue ? summaryItem.BarTopValue : summaryItem.BarBottomValue;
					summaryItem.InitBars(max, max);
					MilkItems.Add(summaryItem);
				}

				for (int i = 0; i < MilkData.records.Count; i++)
				{
					// The header shows the shift name, its start and finish times in H:mm form,
					// and the start's month name and day.
					var record = new RecordItemViewModel
					{
						CurrentPage = currentPage++,
						NumPages = totalPages,
						TotalCows = MilkData.records[i].cowsTotal,
						IndetifiedCowValue = MilkData.records[i].cowsTotalIdentified,
						NotIndetifiedCowValue = MilkData.records[i].cowsTotalNotIdentified,
						BarBottomValue = Math.Round(MilkData.records[i].shiftTotalMilkWeeklyAverage, 1),
						BarTopValue = Math.Round(MilkData.records[i].shiftTotalMilk, 1),
						AvgMilkPerCowValue = Math.Round(MilkData.records[i].averageMilkPerCow, 1),
						HeaderTitle = MilkData.records[i].shiftName + "  " + MilkData.records[i].startTime.ToString("H:mm") + " - " + MilkData.records[i].finishTime.ToString("H:mm") + " | " + MilkData.records[i].startTime.ToString("MMMM dd"),
					};
					// Each record is scaled by the sums across all shifts computed in the first
					// loop, not by its own values.
					record.InitBars(TotleAllShift, TotleAllWeeklyAvg);
					MilkItems.Add(record);
				}
			}
		}
	}
}
