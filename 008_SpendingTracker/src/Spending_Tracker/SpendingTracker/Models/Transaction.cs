using System;
using System.Linq;
using SQLite;
using SpendingTracker.Database;
using SpendingTracker.Managers;

namespace SpendingTracker.Models
{
    /// <summary>
    /// A single Expense, Income, Transfer or Carry entry. Occurrences of a repeating transaction are stored as
    /// Transactions pointing at their RecurringTransaction.
    /// </summary>
    public class Transaction : IBusinessEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Type { get; set; }

        public DateTime Date { get; set; }

        public double Amount { get; set; }

        public string Note { get; set; }

        public bool Recurring { get; set; }

        public bool Reconciled { get; set; }

        public int OccurrenceNumber { get; set; }

        [Indexed]
        public int CategoryId { get; set; }

        [Indexed]
        public int? ProfileId { get; set; }

        [Indexed]
        public int? RecurringTransactionId { get; set; }

        [Ignore]
        public bool IsNew { get; set; }

        [Ignore]
        public bool WasRecurring { get; set; }

        [Ignore]
        public Category Category { get; set; }

        [Ignore]
        public RecurringTransaction RecurringTransaction { get; set; }

        [Ignore]
        public string CategoryName => (Category ?? CategoryManager.Instance.getCategory(CategoryId))?.Name;

        public RecurringTransaction getRecurringTransaction()
        {
            return getRecurringTransaction(RecurringTransactionId);
        }

        public RecurringTransaction getRecurringTransaction(int? recurringTransactionId)
        {
            if (recurringTransactionId == null)
            {
                return null;
            }
            return STDatabase.GetItem<RecurringTransaction>(recurringTransactionId);
        }
    }
}
