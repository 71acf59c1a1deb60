/*
 * Holds herd-wide milk totals and per-cow averages, each with its weekly average, plus cow counts
 * split by identification.
 */
namespace GALSAZA.Core.Models
{
    public class MilkSummaryByHerdRecordModel
    {
        public int CowsTotal { get; set; }
        public int CowsTotalIdentified { get; set; }
        public int CowsTotalNotIdentified { get; set; }
        public double AverageMilkPerCow { get; set; }
        public double WeeklyAverageMilkPerCow { get; set; }
        public double TotalMilk24Hours { get; set; }
        public double WeeklyAverageMilk24Hours { get; set; }
    }
}
