using System;
using SQLite;
using SpendingTracker.Database;

namespace SpendingTracker.Models
{
    /// <summary>
    /// An account. The default account's transactions are stored with a null ProfileId.
    /// </summary>
    public class Profile : IBusinessEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Name { get; set; }

        public string Colour { get; set; }

        public bool IsDefault { get; set; }

        public double StartingBalance { get; set; }

        public DateTime? StartingDate { get; set; }

        public int StrategyId { get; set; }

        [Ignore]
        public bool IsNew { get; set; }

        public Strategy getStrategy()
        {
            if (StrategyId == 0)
            {
                return null;
            }
            return STDatabase.GetItem<Strategy>(StrategyId);
        }
    }
}
