using System;
using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using Xunit;

namespace Enterprise.Tests.HC24
{
    [Collection("HC24")]
    public class ReportTests
    {
        // One report of each record shape: rows from the portal, one cell the screen shows, then the search box.
        [Theory]
        [InlineData(typeof(CowsInHeatRecordViewModel), 5, "101", 2, "Group")]
        [InlineData(typeof(CowsToCheckRecordViewModel), 3, "109", 1, "Group")]
        [InlineData(typeof(FreshCowRecordViewModel), 3, "106", 1, "Group")]
        [InlineData(typeof(InStressAlertsRecordViewModel), 2, "1010", 1, "Group")]
        [InlineData(typeof(NoIDRecordViewModel), 1, "108", 1, "Group")]
        [InlineData(typeof(TagsToCheckRecordViewModel), 2, "104", 1, "Group")]
        [InlineData(typeof(GroupRoutineRecordViewModel), 2, "High", 1, "Ruminating Cows")]
        [InlineData(typeof(HeatStressGroupRecordViewModel), 2, "dry", 1, "Panting")]
        [InlineData(typeof(TechnicalAlertsRecordViewModel), 1, "12", 1, "Off-net count")]
        public async Task Report_LoadsRowsAndSearches(Type recordViewModel, int rows, string search, int found, string cell1Title)
        {
            await using var harness = await HC24Harness.StartAsync();
            await harness.LoginAsync(HC24Harness.Farmer);
            await NavigationHelper.NavigateToView<ReportViewModel, string>(recordViewModel.ToString());
            var report = harness.Last<ReportViewModel>().CurrentContext;

            await report.StartGetReportsTask();

            Assert.False(report.IsGetReportFailed);
            Assert.Equal(rows, report.RowCount);
            Assert.Equal(cell1Title, report.Records[0].Cell1TitleText);
            report.SearchReportsByTextCommand.Execute(search);
            Assert.Equal(found, report.Records.Count);
            Assert.All(report.Records, r => Assert.StartsWith(search.ToLowerInvariant(), r.KeyValue.ToLowerInvariant()));
            report.SearchReportsByTextCommand.Execute("");
            Assert.Equal(rows, report.Records.Count);
        }

        [Fact]
        public async Task HeatReport_ForAiOnly_LeavesOutPregnantAndDnbCows()
        {
            await using var harness = await HC24Harness.StartAsync();
            await harness.LoginAsync(HC24Harness.Farmer);
            await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(CowsInHeatRecordViewModel).ToString());
            var heat = (CowsInHeatRecordViewModel)harness.Last<ReportViewModel>().CurrentContext;

            heat.ForAiOnly = true;
            await heat.StartGetReportsTask();

            Assert.Equal(new[] { "102", "1011", "1012" }, heat.Records.Select(r => r.KeyValue));
            Assert.Equal(new[] { GeneralActions.AI, GeneralActions.AddNote }, heat.MenuItems.Select(m => m.Section));
        }

        [Fact]
        public async Task NoIdReport_OffersOnlyActionsTheWorkModeAllows()
        {
            await using var harness = await HC24Harness.StartAsync();
            await harness.LoginAsync(HC24Harness.Starter);
            await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(NoIDRecordViewModel).ToString());
            var report = harness.Last<ReportViewModel>().CurrentContext;

            await report.StartGetReportsTask();

            Assert.Equal(new[] { GeneralActions.AddNote }, report.MenuItems.Select(m => m.Section));
        }
    }
}
