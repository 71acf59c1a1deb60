using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GALSAZA.Core.Settings;
using Xunit;

namespace Enterprise.Tests.HC24App
{
    /// <summary>
    /// HC24 on the Device against HC24Server, one test per job of the reports, find cow, cow card,
    /// cow events and utilities, notes, group card, milk, charts, push.
    /// </summary>
    [Collection("HC24")]
    public class HC24CardTests
    {
        static string[] Keys(string screen) =>
            Regex.Matches(screen, "TextView listItemKey \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

        static string CowNumber(HC24Phone app, JsonNode row) =>
            (string)app.Portal.FindCow((int)row["CowSiloID"])["CowNumber"];

        static string[] ServerOrder(HC24Phone app, string report) =>
            app.Portal.Reports[report].AsArray().Select(r => r["GroupId"] != null
                ? (string)app.Portal.FindGroup((int)r["GroupId"])["Name"] : CowNumber(app, r)).ToArray();

        // A group chart's read-out at the touched time (the screen's "MMM dd, HH:mm"): the portal's value of that
        // 5-minute cell in the series, as a whole number, blank where the series has none.
        static string ReadOut(string screen, JsonObject graph, string series)
        {
            var time = Regex.Match(screen, "GroupChartView_TouchDateLabel \"[^\"]* (\\d\\d):(\\d\\d)\"");
            var cell = (int.Parse(time.Groups[1].Value) * 60 + int.Parse(time.Groups[2].Value)) / 5;
            var value = graph[series]["GraphPoints"][cell]["V"];
            return value == null ? "" : ((int)(double)value).ToString();
        }

        static JsonObject Cow(HC24Phone app, string number) =>
            app.Portal.Cows.Select(c => c.AsObject()).Single(c => (string)c["CowNumber"] == number);

        static string OpenCowCard(HC24Phone app, string number)
        {
            app.Run("menu findcow", "type txtSearch " + number);
            return app.Run("tap lstSearchItems 0");
        }

        [Fact]
        public async Task Reports_EachTileOpensItsKind_InThePortalsOrder_SearchAndAiOnlyFilter()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            var tiles = new[]
            {
                ("0 tileLeft", "Heat Report", "heat"), ("0 tileRight", "Group Routine", "grouproutine"),
                ("1 tileLeft", "Health Report", "health"), ("1 tileRight", "Calving Distress", "distress"),
                ("2 tileLeft", "Tags To Check", "tagstocheck"), ("2 tileRight", "Heat Stress", "heatstress"),
                ("3 tileLeft", "Fresh Cow", "freshcow"),
            };
            HC24AppTests.Drawer(app, "Reports");
            foreach (var (tile, title, report) in tiles)
            {
                var screen = app.Run("tap lvReports " + tile);
                Assert.StartsWith($"== {title} ==", screen);
                Assert.Equal(ServerOrder(app, report), Keys(screen));
                app.Run("back");
            }

            var heat = app.Run("tap lvReports 0 tileLeft");
            Assert.Contains("TextView lblLastUpdated \"Last Updated\"\n      TextView txtLastUpdated \"Hours Ago\"", heat.Replace("\r", ""));
            heat = app.Run("type searchView 101");
            Assert.Equal(ServerOrder(app, "heat").Where(n => n.StartsWith("101")), Keys(heat));
            Assert.Contains("No animals found", app.Run("type searchView 999"));
            Assert.DoesNotContain("No animals found", app.Run("type searchView"));

            // A farm without tag checks has the no-ID report on that tile.
            app.Portal.Reports.Remove("tagstocheck");
            app.Run("back");
            HC24AppTests.Drawer(app, "Reports");
            var noId = app.Run("tap lvReports 2 tileLeft");
            Assert.StartsWith("== No ID Report ==", noId);
            Assert.Equal(ServerOrder(app, "noid"), Keys(noId));
        }

        [Fact]
        public async Task HeatReport_AiOnlyFilter_ForADf2Farm()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Starter);
            var screen = app.Run("tap llHeat");
            Assert.Contains("TextView lblToggleTitle \"For AI only\"", screen);
            Assert.Equal(ServerOrder(app, "heat"), Keys(screen));

            screen = app.Run("tap rltFilter");

            var forAi = app.Portal.Reports["heat"].AsArray().Where(r => app.Portal.IsForAi(r.AsObject())).Select(r => CowNumber(app, r));
            Assert.Equal(forAi, Keys(screen));
            Assert.True(Keys(screen).Length < ServerOrder(app, "heat").Length);
        }

        [Fact]
        public async Task Report_ShareSendsTheReportText()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            app.Run("tap llHeat");

            var screen = app.Run("menu sharing");

            var intent = Regex.Match(screen, "intent android.intent.action.SEND \"([^\"]*)\"");
            Assert.True(intent.Success, screen);
            Assert.StartsWith("Heat Report (", intent.Groups[1].Value);
            Assert.Contains("Group High\\n\\n102; 103; 1011; 1012;", intent.Groups[1].Value);
        }

        [Fact]
        public async Task ReportRow_SwipedOpen_SetsAi_AddsANote_AssignsATag()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            app.Run("tap llHeat", "swipe lstSearchResults 0 left");
            var screen = app.Run("tap lstSearchResults 0 menuInHeatItemSetAiText");
            Assert.Contains("TextView txtUtilityTitle \"102\"", screen);
            var cow102 = Cow(app, "102");
            int at = app.Portal.Cows.IndexOf(cow102);
            lock (app.Portal.Lock) app.Portal.Cows.RemoveAt(at);   // the portal refuses: no "Done"
            Assert.DoesNotContain("toast", app.Run("tap btnUtilitySet"));
            lock (app.Portal.Lock) app.Portal.Cows.Insert(at, cow102);
            app.Run("swipe lstSearchResults 0 left", "tap lstSearchResults 0 menuInHeatItemSetAiText");
            Assert.Contains("toast", app.Run("tap btnUtilitySet"));
            Assert.NotNull(Cow(app, "102")["Ai"]);

            app.Run("swipe lstSearchResults 1 left");
            screen = app.Run("tap lstSearchResults 1 menuInHeatItemAddNoteText");
            Assert.Contains("TextView lblSelectedCowNumber \"103\"", screen);
            app.Run("type nodeText Restless at night", "tap btnAddNote");
            Assert.Contains(app.Portal.Notes, n => (int)n["CowId"] == 103 && (string)n["Text"] == "Restless at night");

            app.Portal.Reports.Remove("tagstocheck");
            HC24AppTests.Drawer(app, "Reports");
            app.Run("tap lvReports 2 tileLeft", "swipe lstSearchResults 0 left");
            var cow = (string)app.Portal.FindCow((int)app.Portal.Reports["noid"][0]["CowSiloID"])["CowNumber"];
            screen = app.Run("tap lstSearchResults 0 menuNoIDItemSetTagText");
            Assert.Contains($"TextView lblSelectedCowNumber \"{cow}\"", screen);
            app.Run("type txtSearch 5009002", "tap lstSearchItems 0");
            Assert.Equal(5009002, (long)Cow(app, cow)["Tag"]);
        }

        [Fact]
        public async Task FindCow_ByNumberOrTag_StartsWithSetting_UnknownShowsNotFound()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            var startsWith = LocalSettings.IsStartsWith;
            try
            {
                LocalSettings.IsStartsWith = true;
                var screen = app.Run("menu findcow", "type txtSearch 101");
                Assert.Contains("TextView GroupListItemText \"101 | 5001001\"", screen);
                Assert.Contains("TextView GroupListItemText \"1010 | 5001010\"", screen);
                Assert.Contains("TextView GroupListItemText \"105 | 5001005\"", app.Run("type txtSearch 5001005"));
                Assert.Contains("lblItemNotFound", app.Run("type txtSearch 011"));

                LocalSettings.IsStartsWith = false;
                Assert.Contains("GroupListItemText \"1011 | 5001011\"", app.Run("type txtSearch 11", "type txtSearch 011"));

                screen = app.Run("type txtSearch 999");
                Assert.Contains("TextView lblItemNotFound \"Cows Not Found\"", screen);
                Assert.DoesNotContain("GroupListItemText", screen);
            }
            finally
            {
                LocalSettings.IsStartsWith = startsWith;
            }
        }

        [Fact]
        public async Task CowCard_ShowsTheCow_PreviousAndNextFollowTheReport()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            var screen = OpenCowCard(app, "101");
            Assert.StartsWith("== Cow Card ==", screen);
            Assert.Contains("TextView cow_details_group_value \"Fresh\"", screen);
            Assert.Contains("TextView cow_details_scr_tag_value \"5001001\"", screen);
            Assert.Contains("TextView cow_details_lactation_value \"2\"", screen);
            Assert.Contains($"TextView cow_details_calving_value \"{DateTime.Parse((string)Cow(app, "101")["Calving"]).ToShortDateString()}\"", screen);

            screen = app.Run("menu dashboard", "tap llHeat", "tap lstSearchResults 1");
            Assert.Contains("TextView txtCowCardNumber \"103\"", screen);
            screen = app.Run("tap btnNextCow");
            Assert.Contains("TextView txtCowCardNumber \"1011\"", screen);
            screen = app.Run("tap btnPrevCow", "tap btnPrevCow");
            Assert.Contains("TextView txtCowCardNumber \"102\"", screen);
            Assert.DoesNotContain("ImageButton btnPrevCow", screen);
        }

        [Fact]
        public async Task CowEvents_FromTheCardRowsAndTheUtilities_ChangeThePortalAndTheScreen()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            OpenCowCard(app, "101");

            app.Run("swipe cow_details_ai_row left", "tap set_textview");
            var screen = app.Run("tap btnUtilitySet");
            Assert.NotNull(Cow(app, "101")["Ai"]);
            Assert.Matches("TextView cow_details_ai_value \"[^\"]+\"", screen);

            app.Run("swipe cow_details_pregnancy_check_row left", "tap set_textview");
            app.Run("tap btnPregnancyPositive");
            Assert.True((bool)Cow(app, "101")["Pregnant"]);

            app.Run("swipe cow_details_breed_row left", "tap set_textview");
            screen = app.Run("tap btnUtilitySet");
            Assert.True((bool)Cow(app, "101")["DoNotBreed"]);
            Assert.Contains("TextView cow_details_breed_value \"Yes\"", screen);

            app.Run("swipe cow_details_scr_tag_row left", "tap set_textview");
            screen = app.Run("tap btnUtilitySet");
            Assert.Null(Cow(app, "101")["Tag"]);
            Assert.Contains("TextView cow_details_scr_tag_value \"\"", screen);

            app.Run("swipe cow_details_group_row left", "tap set_textview");
            app.Run("type txtSearch Dry", "tap lstSearchItems 0");
            Assert.Equal(3, (int)Cow(app, "101")["GroupId"]);

            app.Run("swipe cow_details_calving_row left", "tap set_textview");
            app.Run("tap btnUtilitySet");
            Assert.Equal(3, (int)Cow(app, "101")["Lactation"]);

            // Assign tag from the drawer's utility: a typed number no tag list holds is a new tag.
            app.Run("menu findcow", "type txtSearch 101", "tap lstSearchItems 0", "swipe cow_details_scr_tag_row left", "tap set_textview");
            screen = app.Run("type txtSearch 5007777");
            Assert.Contains("TextView lblItemNotFound \"5007777\"", screen);
            app.Run("tap lblItemNotFound");
            Assert.Equal(5007777, (long)Cow(app, "101")["Tag"]);

            // Change group from the drawer: pick the cow, then the group.
            Assert.StartsWith("== Change Group ==", HC24AppTests.Drawer(app, "Change Group"));
            app.Run("type txtSearch 102", "tap lstSearchItems 0", "type txtSearch Dr", "tap lstSearchItems 0");
            Assert.Equal(3, (int)Cow(app, "102")["GroupId"]);
            Assert.Contains("TextView cow_details_group_value \"Dry\"", OpenCowCard(app, "102"));
        }

        [Fact]
        public async Task CowCharts_ThreeKinds_PageSwitch_TouchReadsOut_Unlicensed()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            OpenCowCard(app, "101");

            var screen = app.Run("tap tabs 1");
            Assert.Contains("TextView textview_graph_title \"Activity And Rumination Change\"", screen);
            Assert.Contains("CirclePageIndicator indicator \"●○○\"", screen);
            Assert.Matches("TChart \"unlicensed chart: 2 series, \\d+ points\"", screen);

            screen = app.Run("swipe charts_pager left");
            Assert.Contains("CirclePageIndicator indicator \"○●○\"", screen);
            Assert.Contains("TextView textview_graph_title \"Rumination 24h\"", screen);
            screen = app.Run("swipe charts_pager left");
            Assert.Contains("CirclePageIndicator indicator \"○○●\"", screen);
            Assert.Contains("TextView textview_graph_title \"Milk Yield\"", screen);
            Assert.Contains("TChart \"unlicensed chart: 1 series, 14 points\"", screen);

            // Back on the first chart, a finger on its first day reads out that day's values.
            app.Run("swipe charts_pager right", "swipe charts_pager right");
            screen = app.Run("touch layout_cow_graph 60");
            Assert.Matches("TextView textview_small_time \"\\w+ \\d+, 00:00\"", screen);
            Assert.Matches("TextView textview_variable1_value \"-?\\d+\"", screen);
            Assert.Matches("TextView textview_variable2_value \"-?\\d+\"", screen);
        }

        [Fact]
        public async Task CowNotes_List_Add_DeleteWithConfirmation()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            OpenCowCard(app, "102");
            var screen = app.Run("tap tabs 2");
            Assert.Contains("TextView txtNoteText \"Limping on left hind leg\"", screen);
            Assert.Contains("TextView txtNoteText \"Hoof trimmed\"", screen);
            Assert.DoesNotContain("btnDeleteNote", screen);

            screen = app.Run("tap btnAddNote");
            Assert.Contains("TextView lblSelectedCowNumber \"102\"", screen);
            app.Run("type nodeText Off feed", "tap btnAddNote");
            Assert.Contains(app.Portal.Notes, n => (int)n["CowId"] == 102 && (string)n["Text"] == "Off feed");

            screen = app.Run("tap tabs 2", "tap btnDeleteMode");
            Assert.Contains("Button btnDeleteNote", screen);
            screen = app.Run("tap lstCowNotes 0 btnDeleteNote");
            Assert.Contains("TextView txtUtilityMessage \"Are you Sure?\"", screen);
            var count = app.Portal.Notes.Count;
            screen = app.Run("tap btnUtilitySet");
            Assert.Equal(count - 1, app.Portal.Notes.Count);
        }

        [Fact]
        public async Task GroupCard_FromTheRoutineReport_ChartPages_TouchReadOut_NextGroup()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            HC24AppTests.Drawer(app, "Reports");
            var screen = app.Run("tap lvReports 0 tileRight", "tap lstSearchResults 0");
            Assert.StartsWith("== Group Card ==", screen);
            Assert.Contains("TextView txtGroupName \"Fresh\"", screen);
            Assert.Matches("TChart \"unlicensed chart: \\d+ series, \\d+ points\"", screen);

            // The card opens on the rumination page (the group's rumination alert); a finger on a chart reads out
            // the portal's values at that time; the pager turns to the heat stress and activity pages.
            var group = app.Portal.Groups.Select(g => g.AsObject()).Single(g => (string)g["Name"] == "Fresh");
            var routine = app.Portal.Reports["grouproutine"].AsArray().First(r => (int)r["GroupId"] == (int)group["GroupId"]);
            var rumination = HC24Server.Series.GroupRoutine(group, routine, 0, app.Portal.Seed["GroupEvents"]);
            var activity = HC24Server.Series.GroupRoutine(group, routine, 1, app.Portal.Seed["GroupEvents"]);
            var heatStress = HC24Server.Series.HeatStress(group, app.Portal.Seed["GroupEvents"]);
            Assert.Contains("CirclePageIndicator indicator \"○●○\"", screen);
            Assert.Contains("TextView GroupChartView_MetricsHolder \"Group Rumination\"", screen);
            Assert.Contains("TChart \"unlicensed chart: 4 series, 1152 points\"", screen);
            screen = app.Run("touch GroupChartView_TChart 500");
            Assert.Matches("TextView GroupChartView_TouchDateLabel \"\\w+ \\d+, \\d\\d:\\d\\d\"", screen);
            Assert.Contains($"TextView GroupChartView_MainLegend \"{ReadOut(screen, rumination, "CurrentSeries")}\"", screen);
            Assert.Contains($"TextView GroupChartView_SecondaryLegend \"{ReadOut(screen, rumination, "DailySeries")}\"", screen);

            screen = app.Run("swipe pager left");
            Assert.Contains("CirclePageIndicator indicator \"○○●\"", screen);
            Assert.Contains("TextView GroupChartView_MetricsHolder \"Heat Stress\"", screen);
            Assert.Contains("TChart \"unlicensed chart: 1 series, 288 points\"", screen);
            screen = app.Run("touch GroupChartView_TChart 500");
            Assert.Contains($"TextView GroupChartView_MainLegend \"{ReadOut(screen, heatStress, "CurrentSeries")}%\"", screen);

            screen = app.Run("swipe pager right", "swipe pager right");
            Assert.Contains("CirclePageIndicator indicator \"●○○\"", screen);
            Assert.Contains("TextView GroupChartView_MetricsHolder \"Group Activity\"", screen);
            Assert.Contains("TChart \"unlicensed chart: 4 series, 1152 points\"", screen);
            screen = app.Run("touch GroupChartView_TChart 500");
            Assert.Contains($"TextView GroupChartView_MainLegend \"{ReadOut(screen, activity, "CurrentSeries")}\"", screen);
            Assert.Contains($"TextView GroupChartView_SecondaryLegend \"{ReadOut(screen, activity, "DailySeries")}\"", screen);

            screen = app.Run("tap nextButton");
            Assert.Contains("TextView txtGroupName \"High Yield\"", screen);
            Assert.DoesNotContain("ImageButton nextButton", screen);
        }

        [Fact]
        public async Task Milk_SummaryThenAPagePerShift_SwipeTurnsThePages()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            var screen = HC24AppTests.Drawer(app, "Milk");
            Assert.StartsWith("== Milk ==", screen);
            Assert.Contains("CirclePageIndicator titles \"●○○\"", screen);
            Assert.Contains("TextView MilkSummary_textViewHourDrop \"27\"", screen);
            Assert.Contains("NonTouchChart \"unlicensed chart: 1 series, 1 points\"", screen);

            screen = app.Run("swipe MilkViewPager left");
            Assert.Contains("CirclePageIndicator titles \"○●○\"", screen);
            Assert.Contains("TextView txtIndetifiedCowValue \"11\"", screen);
            Assert.Contains("TextView txtNotIndetifiedCowValue \"1\"", screen);

            screen = app.Run("swipe MilkViewPager right");
            Assert.Contains("CirclePageIndicator titles \"●○○\"", screen);
        }

        [Fact]
        public async Task PushNotification_OpensTheCowOrGroup_BackAtTheRootExits()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);

            var screen = app.Phone.OpenNotification(i => i.PutExtra("Push", true).PutExtra("IsCalvingDistressAlert", true).PutExtra("CowNumber", "105").PutExtra("CowId", 105), typeof(HC24Android.Views.HomeView));
            Assert.StartsWith("== Cow Card ==", screen);
            Assert.Contains("TextView txtCowCardNumber \"105\"", screen);

            screen = app.Phone.OpenNotification(i => i.PutExtra("Push", true).PutExtra("GroupName", "High Yield").PutExtra("GroupId", 2), typeof(HC24Android.Views.HomeView));
            Assert.StartsWith("== Group Card ==", screen);
            Assert.Contains("TextView txtGroupName \"High Yield\"", screen);

            app.Run("back", "back", "back");
            Assert.StartsWith("(no activity: the app has ended)", app.Run("tap btnUtilitySet"));
        }
    }
}
