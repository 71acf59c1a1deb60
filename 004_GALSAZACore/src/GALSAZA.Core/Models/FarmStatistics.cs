namespace GALSAZA.Core.Models
{
    public class FarmStatistics
    {
        /// <summary>
        /// The nested counters start non-null and HasData starts false, so an empty instance can be
        /// shown as not available.
        /// </summary>
        public FarmStatistics()
        {
            CowsInHeat = new CowsInHeat();
            CowsToCheck = new CowsToCheck();
            RuminationMinutes = new RuminationMinutes();
            HasData = false;
        }

        /// <summary>
        /// Number of cows in distress.
        /// </summary>
        public int InStress { get; set; }

        /// <summary>
        /// nnumber of alerts for groups that indicate they may be experiencing heat stress
        /// </summary>
        public int GroupAlert { get; set; }

        public int GroupRoutineAlert { get; set; }

        /// <summary>
        /// Number of sensors that report no movement (black) for long periods, indicating possible technical issues.
        /// </summary>
        public int TechAlerts { get; set; }

        public int NotDetected { get; set; }

        public CowsToCheck CowsToCheck { get; set; }

        public CowsInHeat CowsInHeat { get; set; }

        /// <summary>
        /// Daily rumination in minutes
        /// </summary>
        public RuminationMinutes RuminationMinutes { get; set; }

        public int GroupRoutineGroupsCount { get; set; }

        public int HeatStressCount { get; set; }

        /// <summary>
        /// Both percentages are nullable, so a missing value stays distinguishable from 0.
        /// </summary>
        public int? HDRPercentage { get; set; }

        public int? HerdHealthPercentage { get; set; }

        /// <summary>
        /// Determines whether this object is instantiated by the portal service, or if it's just NA.
        /// </summary>
        public bool HasData { get; set; }

        /// <summary>
        /// The max ranking from the GroupRoutine Alert report
        /// </summary>
        public GroupRoutineRankings AlertMaxRanking { get; set; }

        /// <summary>
        /// Kept as a string, so no date parsing or time zone handling happens here.
        /// </summary>
        public string LastUpdatedAt { get; set; }

        public bool PassedThreshold { get; set; }

        public int FreshCowsCount { get; set; }

        /// <summary>
        /// Number of cows with device that has no ID.
        /// </summary>
        public int? TagsToCheck { get; set; }
    }

    public class CowsInHeat
    {
        /// <summary>
        /// Nullable counts let a missing figure be told apart from zero.
        /// </summary>
        public int? NumberOfCows { get; set; }

        /// <summary>
        /// Compared to last week.
        /// </summary>
        public int? WeeklyAverage { get; set; }

        /// <summary>
        /// Compared to last week.
        /// </summary>
        public int? ChangePercentage { get; set; }
    }

    public class CowsToCheck
    {
        public int? NumberOfCows { get; set; }

        /// <summary>
        /// Compared to last week.
        /// </summary>
        public int? WeeklyAverage { get; set; }

        /// <summary>
        /// Compared to last week.
        /// </summary>
        public int? ChangePercentage { get; set; }
    }
}
