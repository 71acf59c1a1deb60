using System.Collections.Generic;
using GALSAZA.Core.Models;

namespace GALSAZA.Core.Services
{
    public interface IHeatStressGroupRecordRepository
    {
        List<HeatStressReportRecord> RecordList { get; set; }
        int GroupIndex { get; set; }
    }
}
