using System;
using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.ViewModels;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using Xunit;

namespace Enterprise.Tests.HC24
{
    [Collection("HC24")]
    public class CowEventTests
    {
        [Fact]
        public async Task AiFromHeatReport_RecordsInseminationAndLeavesTheAiList()
        {
            await using var harness = await HC24Harness.StartAsync();
            await harness.LoginAsync(HC24Harness.Farmer);
            await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(CowsInHeatRecordViewModel).ToString());
            var heat = (CowsInHeatRecordViewModel)harness.Last<ReportViewModel>().CurrentContext;
            heat.ForAiOnly = true;
            await heat.StartGetReportsTask();

            heat.SelectedCow = (BaseCowReportRecord)heat.Records.First(r => r.KeyValue == "102");
            heat.AICommand.Execute(null);
            await heat.StartSetAITask(0);

            Assert.False(heat.IsSetUtilityFailed);
            Assert.Equal(DateTime.Today, DateTime.Parse((string)harness.Portal.FindCow(102)["Ai"]).Date);
            await heat.StartGetReportsTask();
            Assert.DoesNotContain(heat.Records, r => r.KeyValue == "102");

            await NavigationHelper.NavigateToView<CowCardViewModel, CowCardArgs>(new CowCardArgs { CowId = 102, CowNumber = "102" });
            var card = harness.Last<CowCardViewModel>();
            await card.GetCowAsync();
            Assert.Equal(DateTime.Today, card.Cow.LastAiDate.Value.Date);
        }

        [Fact]
        public async Task Notes_AddAndDelete_ChangePortalAndCowCard()
        {
            await using var harness = await HC24Harness.StartAsync();
            await harness.LoginAsync(HC24Harness.Farmer);
            await NavigationHelper.NavigateToView<CowCardViewModel, CowCardArgs>(new CowCardArgs { CowId = 102, CowNumber = "102" });
            var card = harness.Last<CowCardViewModel>();
            await card.GetCowAsync();
            await card.GetNotesAsync();
            Assert.Equal(2, card.CurrentCowNotesViewModel.CowNotes.Count);

            await NavigationHelper.NavigateToView<AddNoteUtilityViewModel, CowArgs>(new CowArgs { CowId = 102, CowNumber = "102" });
            var addNote = harness.Last<AddNoteUtilityViewModel>();
            addNote.Note = "Checked by the vet";
            await addNote.AddNoteTask();

            Assert.False(addNote.IsSetUtilityFailed);
            Assert.Equal(3, harness.Portal.Notes.Count(n => (int)n["CowId"] == 102));
            await card.GetNotesAsync();
            var notes = card.CurrentCowNotesViewModel;
            Assert.Equal("Checked by the vet", notes.CowNotes[0].Text);

            await notes.StartDeleteNoteTask(notes.CowNotes[0]);

            Assert.Equal(2, notes.CowNotes.Count);
            Assert.DoesNotContain(harness.Portal.Notes, n => (string)n["Text"] == "Checked by the vet");
        }

        [Fact]
        public async Task RemoveTag_FromCowWithoutTag_ReportsFailure()
        {
            await using var harness = await HC24Harness.StartAsync();
            await harness.LoginAsync(HC24Harness.Farmer);
            await NavigationHelper.NavigateToView<RemoveTagUtilityViewModel, CowArgs>(new CowArgs { CowId = 107, CowNumber = "107" });
            var removeTag = harness.Last<RemoveTagUtilityViewModel>();

            await removeTag.StartSetRemoveTagTask();

            Assert.True(removeTag.IsSetUtilityFailed);
        }
    }
}
