/*
 * Copies edited transaction data from a view model onto stored Transaction records. It resolves or
 * creates the category and recurring series each record points to, then saves them while logging
 * inserts, updates and deletes to Dropbox, optionally grouped into a log batch. A transfer is
 * written as two records: a negated outgoing one and one for the destination profile. Edits and
 * removals run inside a database transaction and then call appService.flagDataChanged. The class
 * also runs a deduplication pass after key unification and builds period summaries of incomes,
 * expenses, transfers and carry-over, either from loaded transactions or from database queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Database;
using SpendingTracker.Messages;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Managers
{
	public sealed partial class TransactionManager
	{
		public void copyAttributesFrom(TransactionViewModel from, Transaction to)
		{
			to.Type = from.Type;
			to.Date = from.Date;
			to.Amount = from.Amount;
			to.Note = from.Note;

			to.Recurring = from.Recurring;
			// WasRecurring records whether the editor was linked to a series at all, even if the
			// user has now switched recurrence off.
			to.WasRecurring = from.RecurringTransactionId != null;
			// When recurrence was switched off, the old series is loaded onto `to` so it can be
			// reached after this call, even though RecurringTransactionId ends up null below.
			if (!to.Recurring && to.WasRecurring)
			{
				to.RecurringTransaction = to.getRecurringTransaction(from.RecurringTransactionId);
			}

			to.ProfileId = from.ProfileId;
			// A ProfileId of 0 is stored as null.
			if (to.ProfileId == 0)
			{
				to.ProfileId = null;
			}

			Category category;
			// Transfers always use CategoryManager's transfer category, and the editor's category
			// is ignored.
			if (to.Type == "Transfer")
			{
				category = CategoryManager.Instance.getTransferCategory();
			}
			else
			{
				category = getPersistedCategory(from);

				// A new category takes its fields from the editor and is saved here with UsedCount
				// 1, before its Id is read into CategoryId. Its IsNew flag stays set, so
				// updateTransaction caches it later instead of saving it again.
				if (category.IsNew)
				{
					category.Type = from.Category.Type;
					category.Name = from.Category.Name;
					category.Icon = from.Category.Icon;
					category.UsedCount = 1;

					STDatabase.SaveItem(category);
				}
			}

			to.CategoryId = category.Id;
			to.Category = category;

			RecurringTransaction recTran = null;
			if (from.Recurring)
			{
				// An already linked series is reused; otherwise one is fetched or created to match
				// the editor.
				recTran = to.WasRecurring ? to.RecurringTransaction : getPersistedRecurringTransaction(from);
				// Only a new series copies the base fields. An existing series keeps its own date,
				// amount, note, profile and category, while the recurrence settings below are
				// always overwritten.
				if (recTran.IsNew)
				{
					recTran.Type = from.Type;
					recTran.Date = from.Date;
					recTran.Amount = from.Amount;
					recTran.Note = from.Note;
					recTran.ProfileId = to.ProfileId;
					recTran.CategoryId = to.CategoryId;
				}

				recTran.RecurringType = from.RecurringType;
				recTran.RecurringPeriod = from.RecurringPeriod;
				recTran.EndDate = from.EndDate;

				if (recTran.IsNew)
				{
					STDatabase.SaveItem(recTran);
				}

				to.RecurringTransaction = recTran;
			}
			// A non-recurring result ends with a null RecurringTransactionId.
			to.RecurringTransactionId = recTran?.Id;

		}



		/// <summary>
		/// Writes both legs inside one outer log batch, so each leg passes batch=false. For
		/// example, moving 50 from profile A to profile B stores -50 on A (the editor's ProfileId)
		/// and +50 on B (ToProfileId).
		/// </summary>
		public void createTransfer(TransactionViewModel transactionEditor)
		{
			DropboxManager.Instance.startBatchAddLogs();

			Transaction transferFrom = new Transaction() { IsNew = true };
			copyAttributesFrom(transactionEditor, transferFrom);
			transferFrom.Amount = transactionEditor.Amount * -1;
			// The series copies the negated amount so that its future occurrences are outgoing as
			// well.
			if (transferFrom.RecurringTransaction != null)
			{
				transferFrom.RecurringTransaction.Amount = transferFrom.Amount;
			}
			updateTransaction(transferFrom, true, false);

			Transaction transferTo = new Transaction() { IsNew = true };
			copyAttributesFrom(transactionEditor, transferTo);
			transferTo.ProfileId = transactionEditor.ToProfileId;
			// The destination leg's series is moved to the destination profile, like the
			// transaction itself.
			if (transferTo.RecurringTransaction != null)
			{
				transferTo.RecurringTransaction.ProfileId = transferTo.ProfileId;
			}
			updateTransaction(transferTo, true, false);

			DropboxManager.Instance.endBatchAddLogs();

			appService.flagDataChanged();
		}




		public void updateTransaction(Transaction transaction, bool sync, bool batch)
		{
			updateTransaction(transaction, EditMode.None, sync, batch);
		}

		/// <summary>
		/// Logging must come before the final save step. That step clears IsNew, and IsNew decides
		/// here whether the log entry is an insert or an update. UpdateFuture edits are not logged.
		/// </summary>
		private void updateTransaction(Transaction transaction, EditMode editMode, bool sync, bool batch)
		{
			if (batch)
			{
				DropboxManager.Instance.startBatchAddLogs();
			}

			if (sync && editMode != EditMode.UpdateFuture)
			{
				DropboxManager.logTransaction(transaction, getOriginalKeys(transaction), transaction.IsNew ? DropboxManager.LogType.kLogInsert : DropboxManager.LogType.kLogUpdate);
			}

			updateRecurringTransaction(transaction, editMode, sync);

			updateTransaction(transaction);

			if (batch)
			{
				DropboxManager.Instance.endBatchAddLogs();
			}

		}

		/// <summary>
		/// UsedCount is raised only when a new transaction uses an existing category, because a
		/// category created in copyAttributesFrom already starts at 1.
		/// </summary>
		private void updateTransaction(Transaction transaction)
		{
			if (transaction.IsNew && !transaction.Category.IsNew)
			{
				transaction.Category.UsedCount++;
			}

			if (transaction.Category.IsNew)
			{
				CategoryManager.Instance.cache(transaction.Category);

				// let settings view know that a new category has been added
				Messenger.Default.Send(new RefreshCategoriesSignal());
			}
			else
			{
				STDatabase.SaveItem(transaction.Category);
			}

			if (transaction.RecurringTransaction != null)
			{
				// New series were already saved in copyAttributesFrom, so only existing ones are
				// saved here.
				if (!transaction.RecurringTransaction.IsNew)
				{
					STDatabase.SaveItem(transaction.RecurringTransaction);
				}
				transaction.RecurringTransaction.IsNew = false;
			}

			// Clearing these flags makes the next edit of the same objects log and save as an
			// update.
			transaction.WasRecurring = false;
			transaction.IsNew = false;
			transaction.Category.IsNew = false;
		}




		public void updateTransaction(TransactionViewModel transactionEditor, Transaction transactionRaw, bool sync, bool batch)
		{
			updateTransaction(transactionEditor, transactionRaw, EditMode.None, sync, batch);
		}

		/// <summary>
		/// With sync set, the stored transaction matching the editor is loaded and overwritten from
		/// the editor. Without it, transactionRaw is used as given and only its category is
		/// re-attached by CategoryId. Everything runs in one database transaction.
		/// </summary>
		public void updateTransaction(TransactionViewModel transactionEditor, Transaction transactionRaw, EditMode editMode, bool sync, bool batch)
		{
			STDatabase.RunInTransactionStatic(() =>
			{
				try
				{
					Transaction transaction;
					if (sync)
					{
						transaction = getPersistedTransaction(transactionEditor);
						copyAttributesFrom(transactionEditor, transaction);
					}
					else
					{
						transaction = transactionRaw;
						transaction.Category = CategoryManager.Instance.getCategory(transaction.CategoryId);
					}

					updateTransaction(transaction, editMode, sync, batch);

				}
				catch (Exception ex)
				{
					throw;
				}
			});

			appService.flagDataChanged();
		}




		/// <summary>
		/// A transaction that was never saved returns without any change. Only synced removals are
		/// logged, and as DeleteAll only when the transaction is recurring.
		/// </summary>
		public void removeTransaction(TransactionViewModel transactionEditor, Transaction transactionRaw, EditMode editMode, bool sync)
		{
			STDatabase.RunInTransactionStatic(() =>
			{
				Transaction transaction = sync ? getPersistedTransaction(transactionEditor) : transactionRaw;
				if (transaction.IsNew)
				{
					return;
				}

				if (sync)
				{
					// The category is loaded before logging so that the log entry carries it.
					transaction.Category = CategoryManager.Instance.getCategory(transaction.CategoryId);

					DropboxManager.logTransaction(transaction, null, editMode == EditMode.DeleteAll && transaction.Recurring ? DropboxManager.LogType.kLogDeleteAll : DropboxManager.LogType.kLogDelete);
				}

				TransactionsDictionary.Remove(transaction.Id);

				// The series is reloaded from the transaction's own link before
				// updateRecurringTransaction acts on it, as DeleteAll or DeleteSingle.
				transaction.RecurringTransaction = transaction.getRecurringTransaction();
				updateRecurringTransaction(transaction, editMode == EditMode.DeleteAll && transaction.Recurring ? EditMode.DeleteAll : EditMode.DeleteSingle, false);

			});

			appService.flagDataChanged();
		}




		/// <summary>
		/// All removals share one Dropbox log batch.
		/// </summary>
		public void removeTransactions(List<TransactionViewModel> transactionEditors, EditMode editMode, bool sync)
		{
			DropboxManager.Instance.startBatchAddLogs();

			foreach (TransactionViewModel transactionEditor in transactionEditors)
			{
				// DeleteFuture on a recurring item does not delete it. It ends the series on the
				// day before this occurrence: a Date of the 10th gives an EndDate of the 9th.
				if (transactionEditor.Recurring && editMode == EditMode.DeleteFuture)
				{
					var endDate = transactionEditor.Date.AddDays(-1);
					transactionEditor.EndDate = endDate;

					// the recurring transaction we are editting gets updated but the dropbox log should only log whether a delete all occured, not a series of updates to each of its children, hence null
					updateTransaction(transactionEditor, null, sync, false);
				}
				else
				{
					removeTransaction(transactionEditor, null, editMode, sync);
				}

			}

			DropboxManager.Instance.endBatchAddLogs();

		}


		/// <summary>
		/// The steps run in order: the local legacy key update, then the Dropbox one, then the
		/// duplicate scan. A non-empty result string from either update stops the run with a
		/// message.
		/// </summary>
		public async void deduplicate(BackupsViewModel viewModel)
		{
			// this is the user generated legacy update that is perfomed before the zero key update on login and before the wrong key update after a restore
			viewModel.testLocalUnifyResult = applyKeyUpdate(true, LegacyBaseLocalKey);

			if (viewModel.testLocalUnifyResult != "")
			{
				viewModel.deduplicationResult = "Did not deduplicate because local legacy update failed";
				return;
			}

			viewModel.testDropboxUnifyResult = await unifyKeys(true, CloudFolderPathLegacy, 0, false);
			if (viewModel.testDropboxUnifyResult != "")
			{
				viewModel.deduplicationResult = "Did not deduplicate because dropbox legacy update failed";
				return;
			}


			DropboxManager.Instance.startBatchAddLogs();

			// remove duplicate entries, using Transaction keys as detector, from local and dropbox transactions 
			HashSet<string> keysSet = new HashSet<string>();
			HashSet<int> duplicateIdsSet = new HashSet<int>();
			// All transactions, ordered by date, are passed to updateDuplicate with empty key and
			// id sets, and it returns the duplicate count.
			List<Transaction> transactions = STDatabase.QueryStatic<Transaction>($"select * from [Transaction] order by date");

			int duplicateCount = updateDuplicate(transactions, keysSet, duplicateIdsSet);
			// Both exits close the log batch opened above.
			if (duplicateCount == 0)
			{
				viewModel.deduplicationResult = "No duplicates found";
				DropboxManager.Instance.endBatchAddLogs();
				return;
			}


			DropboxManager.Instance.endBatchAddLogs();

			// For example, 1 gives "Successfully deduplicated 1 duplicate." and 3 gives "3
			// duplicates."
			viewModel.deduplicationResult = "Successfully deduplicated " + duplicateCount + " duplicate" + (duplicateCount == 1 ? "" : "s") + ".";

			appService.flagDataChanged();

		}



		/// <summary>
		/// Summarises the loaded Transactions between StrategyManager's current start and end
		/// dates.
		/// </summary>
		public PeriodSummary getPeriodSummary()
		{
			PeriodSummary summary = new PeriodSummary(appService);
			DateTime startDate = StrategyManager.Instance.StartDate;
			DateTime endDate = StrategyManager.Instance.EndDate;
			summary.processTransactions(Transactions, startDate, endDate);
			return summary;
		}

		public PeriodSummary getPeriodSummary(DateTime startDate, DateTime endDate)
		{
			return getPeriodSummary(startDate, endDate, false);
		}

		/// <summary>
		/// Queries the range through getTransactions, passing includeAllOccurrences along, and
		/// summarises the result over the same dates.
		/// </summary>
		public PeriodSummary getPeriodSummary(DateTime startDate, DateTime endDate, bool includeAllOccurrences)
		{
			PeriodSummary summary = new PeriodSummary(appService);
			summary.processTransactions(getTransactions(startDate, endDate, false, false, includeAllOccurrences), startDate, endDate);
			return summary;
		}



		public PeriodSummary getDBPeriodSummaryFrom(DateTime startDate, DateTime endDate, int categoryId, bool checkForAdjustedCarry)
		{
			return getDBPeriodSummaryFrom(startDate, endDate, null, categoryId, checkForAdjustedCarry, true);
		}
		/// <summary>
		/// Totals come from the database. A categoryId of 0 means all categories, and a null
		/// profile means the active profile. Incomes, expenses and transfers each use a separate
		/// query with the same profile, category and date filters. Carry is added only when
		/// shouldGenerateCarryOver allows it and all categories are requested.
		/// </summary>
		public PeriodSummary getDBPeriodSummaryFrom(DateTime startDate, DateTime endDate, Profile profile, int categoryId, bool checkForAdjustedCarry, bool onlyIncludeCarryIfAddedToBudget)
		{
			double incomes = 0;
			double expenses = 0;
			double carry = 0;
			double currentCarry = 0;
			bool isAllCategories = categoryId == 0;
			bool isAllAccounts = profile == null ? ProfileManager.Instance.isAllAccounts() : ProfileManager.Instance.isAllAccounts(profile);

			var qFrom = profile == null ? ProfileManager.Instance.ActiveProfile : profile;
			var profileId = profile == null ? ProfileManager.Instance.getActiveProfileForRead() : ProfileManager.Instance.getProfileForRead(profile);

			bool shouldGenerateCarry = shouldGenerateCarryOver(isAllAccounts, qFrom);

			incomes = STDatabase
				.TableWhere<Transaction>(p1 => (isAllAccounts || p1.ProfileId == profileId) && (isAllCategories || p1.CategoryId == categoryId) && p1.Date >= startDate && p1.Date <= endDate && p1.Type == "Income")
				.Sum(p1 => p1.Amount);

			expenses = STDatabase
				.TableWhere<Transaction>(p1 => (isAllAccounts || p1.ProfileId == profileId) && (isAllCategories || p1.CategoryId == categoryId) && p1.Date >= startDate && p1.Date <= endDate && p1.Type == "Expense")
				.Sum(p1 => p1.Amount);

			// the carry should only be added to the summary if we are calculation all expenses and incomes and not a specific category
			if (shouldGenerateCarry && isAllCategories)
			{
				// if applicable, we add the carry from the profiles we will be retrieving normal carry for
				List<Profile> profiles = new List<Profile>();
				// For all accounts, only profiles whose strategy has BudgetCarryOver contribute
				// carry. A single profile is added without that check.
				if (isAllAccounts)
				{
					foreach (Profile profile1 in ProfileManager.Instance.Profiles)
					{
						Strategy strategy = profile1.getStrategy();
						if (strategy.BudgetCarryOver)
						{
							profiles.Add(profile1);
						}
					}
				}
				else
				{
					profiles.Add(qFrom);
				}

				foreach (Profile profile1 in profiles)
				{
					Strategy strategy = profile1.getStrategy();

					if (onlyIncludeCarryIfAddedToBudget && !strategy.BudgetMode && !strategy.CarryIncreasesIncome)
					{
						// increasing expense budget should make no effect if carry is never used(except if budgetted)
						continue;
					}

					Transaction carryTransaction = null;
					// A "Carry" transaction in the range replaces the generated carry for that
					// profile, and the first one found is used.
					if (checkForAdjustedCarry)
					{
						try
						{
							int? profileId1 = ProfileManager.Instance.getProfileForRead(profile1);

							List<Transaction> result = STDatabase
								   .TableWhere<Transaction>(t => t.ProfileId == profileId1 && t.Date >= startDate && t.Date <= endDate && t.Type == "Carry")
								   .ToList();
							carryTransaction = result.FirstOrDefault();
						}
						catch (Exception ex)
						{

						}
					}

					if (carryTransaction != null)
					{
						// the user manually adjusted the budget carry
						carry += carryTransaction.Amount;
					}
					else
					{
						// the user never adjusted the budget carry so we generate the carry on the fly

						if (strategy.CarryPositiveOnly)
						{
							DateTime methodStart = System.DateTime.Now;

							carry += generatePositiveOnly(profile1, startDate, endDate, appService);
						}
						else
						{
							DateTime methodStart = System.DateTime.Now;

							carry += generatePositiveAndNegative(profile1, startDate, endDate, appService);
						}
					}
				}
			}

			// Transfer legs are signed, so a 50 transfer from A to B sums to 0 (-50 + 50) across
			// all accounts, and to -50 for A alone.
			currentCarry = STDatabase
				.TableWhere<Transaction>(p1 => (isAllAccounts || p1.ProfileId == profileId) && (isAllCategories || p1.CategoryId == categoryId) && p1.Date >= startDate && p1.Date <= endDate && p1.Type == "Transfer")
				.Sum(p1 => p1.Amount);



			PeriodSummary summary = new PeriodSummary(appService);
			summary.setFrom(startDate, endDate, incomes, expenses, carry, currentCarry, profile);
			return summary;
		}

	}
}
