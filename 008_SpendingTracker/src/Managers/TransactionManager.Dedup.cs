using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SpendingTracker.Database;
using SpendingTracker.Models;

namespace SpendingTracker.Managers
{
	public sealed partial class TransactionManager
	{
		// The Android tables keep no per-row sync keys (sync logs find rows by their values), so the legacy key
		// updates that other platforms run before de-duplicating have nothing to change here.
		const string LegacyBaseLocalKey = "";
		const string CloudFolderPathLegacy = "/Sync";

		string applyKeyUpdate(bool userInitiated, string baseKey)
		{
			return "";
		}

		Task<string> unifyKeys(bool userInitiated, string folderPath, int attempt, bool restore)
		{
			return Task.FromResult("");
		}

		/// <summary>
		/// Deletes (and logs for sync) every transaction that repeats an earlier one in all its values; returns how many.
		/// </summary>
		int updateDuplicate(List<Transaction> transactions, HashSet<string> keysSet, HashSet<int> duplicateIdsSet)
		{
			List<Transaction> duplicates = new List<Transaction>();
			foreach (Transaction transaction in transactions)
			{
				string key = string.Join("|", transaction.Type, transaction.Date.Ticks, transaction.Amount.ToString("R"), transaction.CategoryId,
										 transaction.ProfileId, transaction.Note, transaction.Recurring, transaction.RecurringTransactionId, transaction.OccurrenceNumber);
				if (!keysSet.Add(key) && duplicateIdsSet.Add(transaction.Id))
				{
					duplicates.Add(transaction);
				}
			}

			STDatabase.RunInTransactionStatic(() =>
			{
				foreach (Transaction duplicate in duplicates)
				{
					duplicate.Category = CategoryManager.Instance.getCategory(duplicate.CategoryId);
					DropboxManager.logTransaction(duplicate, null, DropboxManager.LogType.kLogDelete);
					STDatabase.DeleteTransaction(duplicate);
					transactionsDictionary?.Remove(duplicate.Id);
				}
			});
			return duplicates.Count;
		}
	}
}
