using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using SpendingTracker.Database;

namespace SpendingTracker.Models
{
    /// <summary>
    /// The settings of a repeating transaction. Its occurrences numbered MinOccurrence..MaxOccurrence have been generated.
    /// </summary>
    public class RecurringTransaction : IBusinessEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Type { get; set; }

        public DateTime Date { get; set; }

        public double Amount { get; set; }

        public string Note { get; set; }

        public int? ProfileId { get; set; }

        public int CategoryId { get; set; }

        public string RecurringType { get; set; }

        public int RecurringPeriod { get; set; }

        public DateTime? EndDate { get; set; }

        public int MinOccurrence { get; set; }

        public int MaxOccurrence { get; set; }

        [Ignore]
        public bool IsNew { get; set; }

        public List<Transaction> getOccurrences()
        {
            int id = Id;
            return STDatabase.TableWhere<Transaction>(t => t.RecurringTransactionId == id).ToList();
        }
    }
}
