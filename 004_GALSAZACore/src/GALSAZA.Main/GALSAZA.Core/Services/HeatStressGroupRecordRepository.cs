/*
 * Keeps the heat stress report rows and the index of the selected group row.
 */
using System.Collections.Generic;
using GALSAZA.Core.Models;

namespace GALSAZA.Core.Services
{
	public class HeatStressGroupRecordRepository : IHeatStressGroupRecordRepository
	{
		public List<HeatStressReportRecord> RecordList { get; set; }
		public int GroupIndex { get; set; }
	}
}
