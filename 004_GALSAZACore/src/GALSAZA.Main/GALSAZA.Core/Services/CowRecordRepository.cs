using System.Collections.Generic;
using System.Linq;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;

namespace GALSAZA.Core.Services
{
	/// <summary>
	/// Cow record repository.
	/// </summary>
	public class CowRecordRepository : ICowRecordRepository
	{
		/// <summary>
		/// Both members start unset: RecordList is null and CowIndex is 0 until a caller assigns
		/// them.
		/// </summary>
		public List<BaseCowReportRecord> RecordList { get; set; }
		#region ID188760 - The right cow remains hilighted in report after returning from visit screen
		//Field -> to store index of hiligted row so it will be displayed hilighted even if we went to visit screen from the report

		public int CowIndex { get; set; }
	}
	#endregion ID188760 - The right cow remains hilighted in report after returning from visit screen
}
