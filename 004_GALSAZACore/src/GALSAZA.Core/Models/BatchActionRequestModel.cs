using Newtonsoft.Json;
using System.Collections.Generic;
using GALSAZA.Core.Services;

namespace GALSAZA.Core.Models
{
    public class BaseBatchAction
    {
        /// <summary>
        /// The time you want to execute the action at
        /// </summary>
        public ulong ActionDate { get; set; }

        /// <summary>
        /// List of cow ids
        /// </summary>
        public List<int> Cows { get; set; }
    }

    /// <summary>
    /// A data type used when sending data from the portal.
    /// </summary>
    public class PortalBatchAction : BaseBatchAction
    {
        /// <summary>
        /// An unset Action reads as RemoveTags, the zero member.
        /// </summary>
        public ActionType Action { get; set; }

        /// <summary>
        /// Members take implicit values from 0 in order, so inserting or reordering them changes
        /// any value sent as a number.
        /// </summary>
        public enum ActionType
        {
            RemoveTags,
            ReportAi,
            ReportPregnanacyTest,
            Calving,
            DoNotBreed,
            MoveCowToGroup,
            SetTag
        }

        /// <summary>
        /// Used for ReportAi and MoveCowToGroup(selected group id)
        /// </summary>
        public long NumericValue { get; set; }

        /// <summary>
        /// Used for ReportCalving and ReportPregnancyTest
        /// </summary>
        public bool BooleanValue { get; set; }
    }
}
