using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Reports.CowReports;

namespace GALSAZA.Core.Services
{
    public interface IKPIsAndReportsWebAccessManager
    {
        Task<WebResult<FarmStatistics>> GetKPIsAndAlertsValuesAsync(int farmId);
        Task<WebResult<ReportResult<HeatReportRecord>>> GetCowsInHeatReportAsync();
        Task<WebResult<ReportResult<HeatReportRecord>>> GetCowsInHeatToAiReportAsync();
        Task<WebResult<ReportResult<HealthReportRecord>>> GetCowsToCheckReportAsync();
        Task<WebResult<ReportResult<FreshCowReportRecord>>> GetFreshCowReportAsync();
        Task<WebResult<ReportResult<DistressReportRecord>>> GetCowsInDistressReportAsync();
        Task<WebResult<ReportResult<NoIdCowReportRecord>>> GetCowsNotIdentifiedReportAsync();
        Task<WebResult<ReportResult<TagsToCheckReportRecord>>> GetTagsToCheckReportAsync();
        Task<WebResult<ReportResult<GroupRoutineReportRecord>>> GetGroupRoutineReportAsync();
        Task<WebResult<ReportResult<HeatStressReportRecord>>> GetHeatStressGroupReportAsync();
        Task<WebResult<ReportResult<NetAlertReportRecord>>> GetTechnicalAlertsReportAsync();
    }

    public class KPIsAndReportsWebAccessManager : IKPIsAndReportsWebAccessManager
    {
        public static IKPIsAndReportsWebAccessManager GetInstance()
        {
            return IocHelper.Resolve<IKPIsAndReportsWebAccessManager>();
        }

        public async Task<WebResult<FarmStatistics>> GetKPIsAndAlertsValuesAsync(int farmId)
        {
            return await new HttpUri<FarmStatistics>("kpis", RequestMethods.Get, farmId.ToString()).ExecuteAsync();
        }

        public Task<WebResult<ReportResult<HeatReportRecord>>> GetCowsInHeatReportAsync() => GetReportAsync<HeatReportRecord>("heat");

        public Task<WebResult<ReportResult<HeatReportRecord>>> GetCowsInHeatToAiReportAsync() => GetReportAsync<HeatReportRecord>("heattoai");

        public Task<WebResult<ReportResult<HealthReportRecord>>> GetCowsToCheckReportAsync() => GetReportAsync<HealthReportRecord>("health");

        public Task<WebResult<ReportResult<FreshCowReportRecord>>> GetFreshCowReportAsync() => GetReportAsync<FreshCowReportRecord>("freshcow");

        public Task<WebResult<ReportResult<DistressReportRecord>>> GetCowsInDistressReportAsync() => GetReportAsync<DistressReportRecord>("distress");

        public Task<WebResult<ReportResult<NoIdCowReportRecord>>> GetCowsNotIdentifiedReportAsync() => GetReportAsync<NoIdCowReportRecord>("noid");

        public Task<WebResult<ReportResult<TagsToCheckReportRecord>>> GetTagsToCheckReportAsync() => GetReportAsync<TagsToCheckReportRecord>("tagstocheck");

        public Task<WebResult<ReportResult<GroupRoutineReportRecord>>> GetGroupRoutineReportAsync() => GetReportAsync<GroupRoutineReportRecord>("grouproutine");

        public Task<WebResult<ReportResult<HeatStressReportRecord>>> GetHeatStressGroupReportAsync() => GetReportAsync<HeatStressReportRecord>("heatstress");

        public Task<WebResult<ReportResult<NetAlertReportRecord>>> GetTechnicalAlertsReportAsync() => GetReportAsync<NetAlertReportRecord>("technical");

        private async Task<WebResult<ReportResult<T>>> GetReportAsync<T>(string reportName) where T : class
        {
            return await new HttpUri<ReportResult<T>>("reports", RequestMethods.Get, reportName).ExecuteAsync();
        }
    }
}
