using SQLite;

namespace SpendingTracker.Models
{
    /// <summary>
    /// The budget, carry over and time period settings of an account (ProfileId null: All Accounts).
    /// </summary>
    public class Strategy : IBusinessEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int? ProfileId { get; set; }

        public double BudgetAmount { get; set; }

        public bool BudgetMode { get; set; }

        public bool BudgetIncludeIncome { get; set; }

        public bool BudgetCarryOver { get; set; }

        public bool CarryPositiveOnly { get; set; }

        public bool CarryForecast { get; set; }

        public bool CarryIncreasesIncome { get; set; }

        public bool BankAccountMode { get; set; }

        public bool HideFutureTransactions { get; set; }

        public string DateRangeFrequency { get; set; }

        public int MonthStartDay { get; set; }

        public int WeekStartDay { get; set; }

        [Ignore]
        public bool IsNew { get; set; }
    }
}
