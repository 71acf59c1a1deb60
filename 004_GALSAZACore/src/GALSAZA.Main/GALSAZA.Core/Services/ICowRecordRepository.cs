using System.Collections.Generic;
using GALSAZA.Core.Models;

namespace GALSAZA.Core.Services
{
    public interface ICowRecordRepository
    {
        List<BaseCowReportRecord> RecordList { get; set; }
        int CowIndex { get; set; }
    }
}
