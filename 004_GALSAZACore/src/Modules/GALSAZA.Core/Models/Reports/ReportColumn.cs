/*
 * One tile in a report grid. Given a report name and a count, BuildReport picks a translated
 * title, the record view model type to open and an icon. ReportRow sets the tile's background
 * color and reads Count and ReportType when the tile is tapped. For a name that is not recognized,
 * Title, ReportType and Icon stay null, but Count is still set.
 */
using System;
using System.Drawing;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels.Fragments.Reports;

namespace GALSAZA.Core.Models.Reports
{
    public class ReportColumn
    {
        BaseCommand _selectCommand;

        public string Title { get; set; }
        public int? Count { get; set; }
        public string Icon { get; set; }
        public Color BackgroundColor { get; set; }

        public Type ReportType { get; set; }

        /// <summary>
        /// Created once on first access; its action does nothing.
        /// </summary>
        public BaseCommand SelectCommand => _selectCommand ?? (_selectCommand = new BaseCommand(() => { }));

        /// <summary>
        /// hasValue matters only for "tagsToCheckReport", where false switches the tile to the
        /// not-identified report.
        /// </summary>
        public ReportColumn(string reportName, int value, bool hasValue = true)
        {
            BuildReport(reportName, value, hasValue);
        }

        void BuildReport(string reportName, int value, bool hasValue = true)
        {
            // Count is set before the name is checked, so it is kept even for unknown names.
            Count = value;

            // Names are compared with exact, case-sensitive string equality.
            if (reportName == "cowsInHeatReport")
            {
                Title = LocalSettings.GetTranslation("CowsInHeat", "");
                ReportType = typeof(CowsInHeatRecordViewModel);
                Icon = "cow_notification";
            }
            else if (reportName == "tagsToCheckReport")
            {
                // One name serves two tiles. For example, ("tagsToCheckReport", 3, false) gives
                // the NotIdentified title and NoIDRecordViewModel, while hasValue true gives
                // TagsToCheck and TagsToCheckRecordViewModel.
                if (hasValue)
                {
                    Title = LocalSettings.GetTranslation("TagsToCheck", "");
                    ReportType = typeof(TagsToCheckRecordViewModel);
                }
                else
                {
                    Title = LocalSettings.GetTranslation("NotIdentified", "");
                    ReportType = typeof(NoIDRecordViewModel);
                }

                Icon = "cow_notification";
            }
            else if (reportName == "healthReport")
            {
                Title = LocalSettings.GetTranslation("CowsToCheck", "");
                ReportType = typeof(CowsToCheckRecordViewModel);
                Icon = "cow_notification";
            }
            else if (reportName == "freshCowReport")
            {
                Title = LocalSettings.GetTranslation("FreshCowReport", "Fresh Cow");
                ReportType = typeof(FreshCowRecordViewModel);
                Icon = "cow_notification";
            }
            else if (reportName == "distressReport")
            {
                // Unlike the other titles, this one comes from the localization factory and not
                // from a translation key.
                Title = LocalizationFactory.GetInstance().InStressReportTitle;
                ReportType = typeof(InStressAlertsRecordViewModel);
                Icon = "cow_notification";
            }
            else if (reportName == "groupRoutinReport")
            {
                Title = LocalSettings.GetTranslation("GroupRoutineReport", "Group Routine");
                ReportType = typeof(GroupRoutineRecordViewModel);
                // Group reports use the group_notification icon; every cow report uses
                // cow_notification.
                Icon = "group_notification";
            }
            else if (reportName == "heatStressReport")
            {
                Title = LocalSettings.GetTranslation("HeatStressGroupReport", "Heat Stress");
                ReportType = typeof(HeatStressGroupRecordViewModel);
                Icon = "group_notification";
            }
        }


    }
}
