using System.Collections.Generic;
using GALSAZA.Core.Models;

namespace GALSAZA.Core.Services
{
    public interface IGroupRecordRepository
    {
        List<GroupRoutineReportRecord> RecordList { get; set; }
        int GroupIndex { get; set; }
    }
}
