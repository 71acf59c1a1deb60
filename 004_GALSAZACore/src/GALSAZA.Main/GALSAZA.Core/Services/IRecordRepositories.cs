using System.Collections.Generic;
using GALSAZA.Core.Models;
using GALSAZA.Core.ViewModels;

namespace GALSAZA.Core.Services
{
    public interface ICowRecordRepository
    {
        List<BaseCowReportRecord> RecordList { get; set; }
        int CowIndex { get; set; }
    }

    public interface IGroupRecordRepository
    {
        List<GroupRoutineReportRecord> RecordList { get; set; }
        int GroupIndex { get; set; }
    }

    public interface IHeatStressGroupRecordRepository
    {
        List<HeatStressReportRecord> RecordList { get; set; }
        int GroupIndex { get; set; }
    }

    public interface IIntroFactory
    {
        List<IntroPageViewModel> GetIntroPages();
    }

    public enum RequestMethods
    {
        Get,
        Post,
        Delete
    }
}
