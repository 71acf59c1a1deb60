using SQLite;

namespace SpendingTracker.Models
{
    public class Category : IBusinessEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string Icon { get; set; }

        public string Colour { get; set; }

        public int UsedCount { get; set; }

        [Ignore]
        public bool IsNew { get; set; }

        public bool isExpense()
        {
            return Type == "Expense";
        }
    }
}
