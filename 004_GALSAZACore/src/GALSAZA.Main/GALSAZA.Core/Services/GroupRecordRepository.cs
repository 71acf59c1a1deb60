/*
 * Keeps the group routine report rows and the index of the selected row.
 */
using System.Collections.Generic;
using GALSAZA.Core.Models;

namespace GALSAZA.Core.Services
{
	public class GroupRecordRepository : IGroupRecordRepository
	{
		public List<GroupRoutineReportRecord> RecordList { get; set; }
		public int GroupIndex { get; set; }
	}
}
