using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModel;
using GALSAZA.Core.ViewModels;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using Xunit;

namespace Enterprise.Tests.HC24
{
    [Collection("HC24")]
    public class GatingTests
    {
        [Fact]
        public async Task WorkModes_GateDrawerAndAvailableActions()
        {
            await using var harness = await HC24Harness.StartAsync();

            var home = await harness.LoginAsync(HC24Harness.Starter);

            Assert.Equal(
                new[] { GeneralActions.Dashboard, GeneralActions.Reports, GeneralActions.AddNote, GeneralActions.AI, GeneralActions.Calving, GeneralActions.Settings, GeneralActions.About, GeneralActions.LogOut },
                home.MenuItems.Select(m => m.Section));
            var actions = LocalSettings.GetAvailableActions();
            Assert.Contains(GeneralActions.INSEMINATION, actions);
            Assert.DoesNotContain(GeneralActions.CHECK_BREED, actions);
            Assert.DoesNotContain(GeneralActions.REPORT, actions);
        }

        [Theory]
        [InlineData(HC24Harness.Starter, new[] { typeof(CowsInHeatRecordViewModel), typeof(CowsToCheckRecordViewModel), typeof(TagsToCheckRecordViewModel), typeof(FreshCowRecordViewModel) })]
        [InlineData(HC24Harness.Farmer, new[] { typeof(CowsInHeatRecordViewModel), typeof(GroupRoutineRecordViewModel), typeof(CowsToCheckRecordViewModel), typeof(InStressAlertsRecordViewModel),
                                               typeof(TagsToCheckRecordViewModel), typeof(HeatStressGroupRecordViewModel), typeof(FreshCowRecordViewModel) })]
        public async Task PlanAndFeatures_GateReportTiles(string user, System.Type[] expectedReports)
        {
            await using var harness = await HC24Harness.StartAsync();
            var home = await harness.LoginAsync(user);
            home.SelectMenuItemCommand.Execute(home.MenuItems.Single(m => m.Section == GeneralActions.Reports));
            await HC24Harness.WaitFor(() => harness.Current is ReportsViewModel);
            var reports = harness.Last<ReportsViewModel>();

            await reports.StartSetFarmStatisticsTask();

            var tiles = reports.ReportRows.SelectMany(r => new[] { r.LeftCoulumn, r.RightCoulumn }).Where(c => c != null).ToList();
            Assert.Equal(expectedReports, tiles.Select(t => t.ReportType));
            Assert.Equal(5, tiles[0].Count);
        }

        [Fact]
        public async Task PrivacyPolicyNotApproved_GoesThroughEula()
        {
            await using var harness = await HC24Harness.StartAsync();

            await harness.LoginAsync("new@farm.example");
            var eula = Assert.IsType<EulaViewModel>(harness.Current);
            eula.ApplyCommand.Execute(null);

            await HC24Harness.WaitFor(() => harness.Current is HomeViewModel && (bool)harness.Portal.Seed["Configurations"]["unapproved"]["PrivacyPolicyApproved"]);
        }
    }
}
