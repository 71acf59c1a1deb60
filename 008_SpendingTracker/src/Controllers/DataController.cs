/*
 * Holds a change-notifying list of T items, tagged with a key, category, date and three amounts
 * stored as strings for the group.
 */
using System;
using System.Collections.ObjectModel;
using SpendingTracker.Database;

namespace SpendingTracker.ViewModels
{
	public class TransactionGroup<T> : ObservableCollection<T>
	{
		public string Key { get; set; }
		public CategoryViewModel Category { get; set; }

		public DateTime Date { get; set; }
		public string CAmount { get; set; }
		public string CExpenseAmount { get; set; }
		public string CIncomeAmount { get; set; }

		/// <summary>
		/// Hides the inherited enumerator but returns the base one unchanged.
		/// </summary>
		public new System.Collections.Generic.IEnumerator<T> GetEnumerator()
		{
			return base.GetEnumerator();
		}
	}
}
