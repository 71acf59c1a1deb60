using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Graphs.Cow;

namespace GALSAZA.Core.Services
{
    public interface ICowCardWebAccessManager
    {
        Task<WebResult<CowCard>> GetCowAsync(int cowId);
        Task<WebResult<List<CowNote>>> GetNotesAsync(int cowId);
        Task<WebResult<CowNote>> AddNoteAsync(string text, int cowId);
        Task<WebResult<CowNote>> DeleteNoteAsync(int noteId);
        Task<WebResult<List<CowRecord>>> GetCowNumbersAsync();
        Task<WebResult<List<CowRecord>>> GetCowNumbersWithTagsAsync();
        Task<WebResult<List<Group>>> GetGroupsAsync();
        Task<WebResult<ReportResult<UnassignedTagReportRecord>>> GetUnassignedTagNumbersAsync();
        Task<WebResult<PortalBatchAction>> SetAIAsync(int cowId, DateTime eventDateTime);
        Task<WebResult<PortalBatchAction>> SetCalvingAsync(int cowId, DateTime eventDateTime);
        Task<WebResult<PortalBatchAction>> SetPregnancyCheckAsync(int cowId, bool isPositive, DateTime eventDateTime);
        Task<WebResult<PortalBatchAction>> SetDNBAsync(int cowId, bool doNotBreed, DateTime eventDateTime);
        Task<WebResult<PortalBatchAction>> SetGroupAsync(int cowId, int groupId, DateTime eventDateTime);
        Task<WebResult<PortalBatchAction>> SetSCRTagAsync(int cowId, long tagNumber, DateTime eventDateTime);
        Task<WebResult<PortalBatchAction>> SetRemoveTagAsync(int cowId);
        Task<WebResult<CowOverallChangesGraph>> GetActivityAndRuminationChangeChartAsync(int cowId);
        Task<WebResult<RuminationCowGraph>> GetRumination24hAsync(int cowId);
        Task<WebResult<MilkYieldGraph>> GetMilkYieldGraphChangeChartAsync(int cowId);
    }

    public class CowCardWebAccessManager : ICowCardWebAccessManager
    {
        public static ICowCardWebAccessManager GetInstance()
        {
            return IocHelper.Resolve<ICowCardWebAccessManager>();
        }

        public async Task<WebResult<CowCard>> GetCowAsync(int cowId)
        {
            return await new HttpUri<CowCard>("cows", RequestMethods.Get, cowId.ToString()).ExecuteAsync();
        }

        public async Task<WebResult<List<CowNote>>> GetNotesAsync(int cowId)
        {
            var uri = new HttpUri<List<CowNote>>("notes", RequestMethods.Get);
            uri.Parameters.Add("cowId", cowId);
            return await uri.ExecuteAsync();
        }

        public async Task<WebResult<CowNote>> AddNoteAsync(string text, int cowId)
        {
            var note = new CowNote { Text = text, CowId = cowId, Date = DateTime.Now };
            return await new HttpUri<CowNote>("notes", RequestMethods.Post, note).ExecuteAsync();
        }

        public async Task<WebResult<CowNote>> DeleteNoteAsync(int noteId)
        {
            return await new HttpUri<CowNote>("notes", RequestMethods.Delete, noteId.ToString()).ExecuteAsync();
        }

        public async Task<WebResult<List<CowRecord>>> GetCowNumbersAsync()
        {
            return await new HttpUri<List<CowRecord>>("cows", RequestMethods.Get).ExecuteAsync();
        }

        public async Task<WebResult<List<CowRecord>>> GetCowNumbersWithTagsAsync()
        {
            var uri = new HttpUri<List<CowRecord>>("cows", RequestMethods.Get);
            uri.Parameters.Add("withTags", "true");
            return await uri.ExecuteAsync();
        }

        public async Task<WebResult<List<Group>>> GetGroupsAsync()
        {
            return await new HttpUri<List<Group>>("groups", RequestMethods.Get).ExecuteAsync();
        }

        public async Task<WebResult<ReportResult<UnassignedTagReportRecord>>> GetUnassignedTagNumbersAsync()
        {
            return await new HttpUri<ReportResult<UnassignedTagReportRecord>>("tags", RequestMethods.Get, "unassigned").ExecuteAsync();
        }

        public Task<WebResult<PortalBatchAction>> SetAIAsync(int cowId, DateTime eventDateTime)
        {
            return PostBatchActionAsync(PortalBatchAction.ActionType.ReportAi, cowId, eventDateTime);
        }

        public Task<WebResult<PortalBatchAction>> SetCalvingAsync(int cowId, DateTime eventDateTime)
        {
            return PostBatchActionAsync(PortalBatchAction.ActionType.Calving, cowId, eventDateTime);
        }

        public Task<WebResult<PortalBatchAction>> SetPregnancyCheckAsync(int cowId, bool isPositive, DateTime eventDateTime)
        {
            return PostBatchActionAsync(PortalBatchAction.ActionType.ReportPregnanacyTest, cowId, eventDateTime, booleanValue: isPositive);
        }

        public Task<WebResult<PortalBatchAction>> SetDNBAsync(int cowId, bool doNotBreed, DateTime eventDateTime)
        {
            return PostBatchActionAsync(PortalBatchAction.ActionType.DoNotBreed, cowId, eventDateTime, booleanValue: doNotBreed);
        }

        public Task<WebResult<PortalBatchAction>> SetGroupAsync(int cowId, int groupId, DateTime eventDateTime)
        {
            return PostBatchActionAsync(PortalBatchAction.ActionType.MoveCowToGroup, cowId, eventDateTime, numericValue: groupId);
        }

        public Task<WebResult<PortalBatchAction>> SetSCRTagAsync(int cowId, long tagNumber, DateTime eventDateTime)
        {
            return PostBatchActionAsync(PortalBatchAction.ActionType.SetTag, cowId, eventDateTime, numericValue: tagNumber);
        }

        public Task<WebResult<PortalBatchAction>> SetRemoveTagAsync(int cowId)
        {
            return PostBatchActionAsync(PortalBatchAction.ActionType.RemoveTags, cowId, DateTime.Now);
        }

        public async Task<WebResult<CowOverallChangesGraph>> GetActivityAndRuminationChangeChartAsync(int cowId)
        {
            return await new HttpUri<CowOverallChangesGraph>("cowgraphs/changes", RequestMethods.Get, cowId.ToString()).ExecuteAsync();
        }

        public async Task<WebResult<RuminationCowGraph>> GetRumination24hAsync(int cowId)
        {
            return await new HttpUri<RuminationCowGraph>("cowgraphs/rumination24h", RequestMethods.Get, cowId.ToString()).ExecuteAsync();
        }

        public async Task<WebResult<MilkYieldGraph>> GetMilkYieldGraphChangeChartAsync(int cowId)
        {
            return await new HttpUri<MilkYieldGraph>("cowgraphs/milkyield", RequestMethods.Get, cowId.ToString()).ExecuteAsync();
        }

        private async Task<WebResult<PortalBatchAction>> PostBatchActionAsync(PortalBatchAction.ActionType action, int cowId, DateTime eventDateTime, long numericValue = 0, bool booleanValue = false)
        {
            var batchAction = new PortalBatchAction
            {
                Action = action,
                ActionDate = Utilities.DateTimeToUlong(eventDateTime),
                Cows = new List<int> { cowId },
                NumericValue = numericValue,
                BooleanValue = booleanValue
            };
            return await new HttpUri<PortalBatchAction>("batchactions", RequestMethods.Post, batchAction).ExecuteAsync();
        }
    }
}
