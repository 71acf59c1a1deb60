/*
 * Holds a nullable rumination total in minutes together with lower and upper bounds for the
 * average.
 */
namespace GALSAZA.Core.Models
{
    public class RuminationMinutes
    {
        #region properties

        public int? TotalMinutes { get; set; }                 
        public int? AverageLowerBound { get; set; }
        public int? AverageHigherBound { get; set; }
        #endregion
    }
}
