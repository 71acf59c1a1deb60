/*
 * Creates, saves, deletes and expands transactions, including recurring series whose dated
 * occurrences are stored as separate Transaction rows. Editors come from newTransaction, and saves
 * go through updateRecurringTransaction, which branches on EditMode and the WasRecurring/Recurring
 * flags and ends by clearing cached carry-overs. createOccurrences picks an end date and, inside
 * one database transaction, calls generateOccurrences. That method walks unit offsets in steps of
 * RecurringPeriod, saves each new occurrence through createOccurrence, and records
 * MinOccurrence/MaxOccurrence so later runs skip numbers already made. The edit, clone and
 * occurrence methods add cache entries only for active-profile transactions within
 * StrategyManager's DateRange.
 */
using SpendingTracker.Services;
using System;
using GalaSoft.MvvmLight.Ioc;
using System.Linq.Expressions;
using SpendingTracker.ViewModels;
using SpendingTracker.Models;
using System.Collections.Generic;
using SpendingTracker.Database;
using SpendingTracker.Utilities;
using System.Linq;

namespace SpendingTracker.Managers
{
    public sealed partial class TransactionManager
    {
        /// <summary>
        /// Returns the profiles whose strategy has BudgetCarryOver set. A non-null profileToUse
        /// wins only if it carries over itself. Otherwise it is ignored, and selection falls back
        /// to every carrying profile in all-accounts mode, or to the active profile alone if it
        /// carries over. The list is empty, not null, when nothing qualifies.
        /// </summary>
        private List<Profile> getCarryOverProfiles(Profile profileToUse)
        {
            List<Profile> carryOverProfiles = new List<Profile>();

            if ((profileToUse != null) && profileToUse.getStrategy().BudgetCarryOver)
            {
                carryOverProfiles.Add(profileToUse);
            }
            else
            {
                if (ProfileManager.Instance.IsAllAccounts)
                {
                    foreach (Profile profile in ProfileManager.Instance.Profiles)
                    {
                        if (profile.getStrategy().BudgetCarryOver)
                        {
                            carryOverProfiles.Add(profile);
                        }
                    }
                }
                else
                {
                    if (ProfileManager.Instance.ActiveProfile.getStrategy().BudgetCarryOver)
                    {
                        carryOverProfiles.Add(ProfileManager.Instance.ActiveProfile);
                    }
                }
            }

            return carryOverProfiles;
        }

        /// <summary>
        /// Decides whether a carry-over entry applies. Outside all-accounts mode the answer is the
        /// BudgetCarryOver flag of the given profile's strategy, or of StrategyManager's current
        /// strategy when profile is null. In all-accounts mode the strategy is not consulted, and
        /// both ProfileManager checks, atLeastOneCarryOver and allSameCarryOver, must pass.
        /// </summary>
        private bool shouldGenerateCarryOver(bool isAllAccounts, Profile profile = null)
        {
            Strategy strategy = (profile == null) ? StrategyManager.Instance.Strategy : profile.getStrategy();
            return (!isAllAccounts && strategy.BudgetCarryOver) ||
                   (isAllAccounts && ProfileManager.Instance.atLeastOneCarryOver() && ProfileManager.Instance.allSameCarryOver());
        }

        /// <summary>
        /// Builds the in-memory carry transaction that opens a period for one profile, or returns
        /// null when that profile's strategy has no carry-over. The amount comes from
        /// generatePositiveOnly or generatePositiveAndNegative over startDate to endDate, using the
        /// appService field rather than a parameter.
        /// </summary>
        private Transaction generateCarryOverTransaction(Profile profile, DateTime startDate, DateTime endDate, List<Transaction> allTransactions)
        {
            double carryOverAmount = 0;

            Strategy strategy = profile.getStrategy();

            if (!strategy.BudgetCarryOver)
            {
                return null;
            }

            // Positive-only carry is produced only when isDefaultDateRangeFrequency accepts the
            // strategy; otherwise null is returned and nothing is added to allTransactions.
            if(strategy.CarryPositiveOnly)
            {
                if (!StrategyManager.Instance.isDefaultDateRangeFrequency(strategy))
                {
                    return null;
                }

                DateTime t1 = DateTime.Now;
                carryOverAmount += generatePositiveOnly(profile, startDate, endDate, appService);
            }
            else
            {
                DateTime t1 = DateTime.Now;
                carryOverAmount += generatePositiveAndNegative(profile, startDate, endDate, appService);
            }

            // The id is CARRY_TEMP_ID offset by the profile id, so each profile's carry has its
            // own key; profile 3 gets CARRY_TEMP_ID + 3. The entry is dated at the first day of
            // the requested range.
            Transaction newTransaction = new Transaction {
                Id = CARRY_TEMP_ID + profile.Id,
                Type = "Carry",
                Date = startDate,
                CategoryId = CategoryManager.Instance.getCarryOverCategory().Id,
                ProfileId = ProfileManager.Instance.getProfileForWrite(profile),
                Amount = carryOverAmount
            };

            // allTransactions is optional; when it is given, the new carry is appended to it as
            // well as returned.
            if (allTransactions != null)
            {
                allTransactions.Add(newTransaction);
            }

            return newTransaction;
        }

        // This method is only appropriate for querying a transaction in the local database that is has been created or is being edited through the UI.
        public bool isInActiveProfile(Transaction transaction)
        {
            // Any transaction counts as active in all-accounts mode; otherwise its ProfileId must
            // equal the active profile's read id.
            return (transaction.ProfileId == ProfileManager.Instance.getActiveProfileForRead()) || ProfileManager.Instance.IsAllAccounts;
        }

        /// <summary>
        /// Returns an unsaved editor preset for the given type. The date defaults to today, but if
        /// today lies outside StrategyManager's DateRange it falls back to the range start, so
        /// viewing a March range while today is in April gives the first day of that range.
        /// ProfileId stays null in all-accounts mode. Monthly every 1 is preset so that switching
        /// recurrence on starts from valid values.
        /// </summary>
        public TransactionViewModel newTransaction(string type, INavigationService navService, IAlertService alertService, IAppService appService)
        {
            DateTime defaultDate = DateTime.Today;
            if (!DateUtils.isDateContainedInRange(defaultDate, StrategyManager.Instance.DateRange))
            {
                defaultDate = StrategyManager.Instance.StartDate;
            }

            TransactionViewModel transactionEditor = new TransactionViewModel(navService, alertService, appService)
            {
                Type = type,
                Date = defaultDate,
                ProfileId = ProfileManager.Instance.IsAllAccounts ? null :
                             ProfileManager.Instance.getActiveProfileForWrite(),
                RecurringType = "Monthly",
                RecurringPeriod = 1,
                CategoriesDictionary = CategoryManager.Instance.CategoriesViewModelDictionary,
                ProfilesDictionary = ProfileManager.Instance.ProfilesViewModelDictionary
            };

            // A new transfer starts with the source and destination set to the same profile, with
            // NewTransfer flagged.
            if (type == "Transfer")
            {
                transactionEditor.ToProfileId = transactionEditor.ProfileId;
                transactionEditor.NewTransfer = true;
            }

            // Carry entries are tied to the carry-over category from CategoryManager.
            if (type == "Carry")
            {
                transactionEditor.CategoryId = CategoryManager.Instance.getCarryOverCategory().Id;
            }

            return transactionEditor;
        }

        public TransactionViewModel newTransferTransaction(INavigationService navService, IAlertService alertService, IAppService appService)
        {
            return newTransaction("Transfer", navService, alertService, appService);
        }

        public TransactionViewModel newExpenseTransaction(INavigationService navService, IAlertService alertService, IAppService appService)
        {
            return newTransaction("Expense", navService, alertService, appService);
        }

        public TransactionViewModel newIncomeTransaction(INavigationService navService, IAlertService alertService, IAppService appService)
        {
            return newTransaction("Income", navService, alertService, appService);
        }

        /// <summary>
        /// Reuses the Carry setup, then replaces the default date and amount with the given values.
        /// </summary>
        public TransactionViewModel newCarryTransaction(INavigationService navService, IAlertService alertService, IAppService appService, DateTime date, double amount)
        {
            TransactionViewModel transactionEditor = newTransaction("Carry", navService, alertService, appService);
            transactionEditor.Date = date;
            transactionEditor.Amount = amount;
            return transactionEditor;
        }

        public bool occurrenceHasChanged(Transaction transaction)
        {
            return false;
        }

        /// <summary>
        /// Snapshots the stored values of an existing transaction, read from STDatabase by Id,
        /// rather than the edited argument. updateRecurringTransaction passes this snapshot to the
        /// sync log as the original keys. New transactions return null. Category and profile are
        /// resolved to objects, and the profile key is absent when the stored ProfileId is null.
        /// </summary>
        public Dictionary<string, Object> getOriginalKeys(Transaction transaction)
        {
            if (transaction.IsNew)
            {
                return null;
            }

            Dictionary<string, Object> originalKeys = new Dictionary<string, Object>();
            Transaction originalTransaction = STDatabase.GetItem<Transaction>(transaction.Id);
            originalKeys["date"] = originalTransaction.Date;
            originalKeys["type"] = originalTransaction.Type;
            originalKeys["category"] = CategoryManager.Instance.getCategory(originalTransaction.CategoryId);
            if (originalTransaction.ProfileId.HasValue)
            {
                originalKeys["profile"] = ProfileManager.Instance.getProfile(originalTransaction.ProfileId);
            }
            originalKeys["amount"] = originalTransaction.Amount;
            originalKeys["recurring"] = originalTransaction.Recurring;
            originalKeys["note"] = originalTransaction.Note;

            return originalKeys;
        }

        /// <summary>
        /// Variant for recurring edits: type, category, profile, amount and note come from the
        /// stored RecurringTransaction with the given Id. Date and the recurring flag are taken
        /// from the in-memory transaction instead. The result is still null when the transaction is
        /// new.
        /// </summary>
        public Dictionary<string, Object> getOriginalKeys(Transaction transaction, RecurringTransaction recurringTransaction)
        {
            if (transaction.IsNew)
            {
                return null;
            }

            Dictionary<string, Object> originalKeys = new Dictionary<string, Object>();
            RecurringTransaction originalRecurringTransaction = STDatabase.GetItem<RecurringTransaction>(recurringTransaction.Id);
            originalKeys["type"] = originalRecurringTransaction.Type;
            originalKeys["category"] = CategoryManager.Instance.getCategory(originalRecurringTransaction.CategoryId);
            if (originalRecurringTransaction.ProfileId.HasValue)
            {
                originalKeys["profile"] = ProfileManager.Instance.getProfile(originalRecurringTransaction.ProfileId);
            }
            originalKeys["amount"] = originalRecurringTransaction.Amount;
            originalKeys["note"] = originalRecurringTransaction.Note;
            originalKeys["date"] = transaction.Date;
            originalKeys["recurring"] = transaction.Recurring;

            return originalKeys;
        }

        /// <summary>
        /// Reports whether the stored series, looked up by RecurringTransactionId, differs from
        /// transaction.RecurringTransaction in type, period or end date. updateRecurringTransaction
        /// uses it to decide whether any occurrences need rebuilding.
        /// </summary>
        public bool recurringHasChanged(Transaction transaction)
        {
            RecurringTransaction originalRecurringTransaction = STDatabase
                                                    .TableWhere<RecurringTransaction>(t => t.Id == transaction.RecurringTransactionId)
                                                    .SingleOrDefault();
            if (originalRecurringTransaction.RecurringType != transaction.RecurringTransaction.RecurringType ||
                originalRecurringTransaction.RecurringPeriod != transaction.RecurringTransaction.RecurringPeriod)
            {
                return true;
            }
            // End dates: both absent means unchanged, and exactly one present means changed. When
            // both are present they are compared with DateTime.Equals, which compares ticks, so a
            // time-of-day difference also counts as a change.
            if((originalRecurringTransaction.EndDate == null) && (transaction.RecurringTransaction.EndDate == null))
            {
                return false;
            }
            else if((originalRecurringTransaction.EndDate == null) && (transaction.RecurringTransaction.EndDate != null))
            {
                return true;
            }
            else if((originalRecurringTransaction.EndDate != null) && (transaction.RecurringTransaction.EndDate == null))
            {
                return true;
            }
            else if(!(((DateTime)originalRecurringTransaction.EndDate).Equals((DateTime)transaction.RecurringTransaction.EndDate)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same lookup as recurringHasChanged but ignores the end date. It is true only when
        /// RecurringType or RecurringPeriod differ, and updateRecurringTransaction then does a full
        /// rebuild instead of a trim.
        /// </summary>
        public bool recurringPeriodHasChanged(Transaction transaction)
        {
            RecurringTransaction originalRecurringTransaction = STDatabase
                                                    .TableWhere<RecurringTransaction>(t => t.Id == transaction.RecurringTransactionId)
                                                    .SingleOrDefault();
            if (originalRecurringTransaction.RecurringType != transaction.RecurringTransaction.RecurringType ||
                originalRecurringTransaction.RecurringPeriod != transaction.RecurringTransaction.RecurringPeriod)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Editor overload: compares the stored series with the view model's own RecurringType and
        /// RecurringPeriod instead of a nested RecurringTransaction.
        /// </summary>
        public bool recurringPeriodHasChanged(TransactionViewModel transaction)
        {
            RecurringTransaction originalRecurringTransaction = STDatabase
                                                    .TableWhere<RecurringTransaction>(t => t.Id == transaction.RecurringTransactionId)
                                                    .SingleOrDefault();
            if (originalRecurringTransaction.RecurringType != transaction.RecurringType ||
                originalRecurringTransaction.RecurringPeriod != transaction.RecurringPeriod)
            {
                return true;
            }
            return false;
        }

        public bool wasRecurringTransaction(Transaction transaction)
        {
            return false;
        }

        public Transaction createCarryOverForDate(DateTime date, double amount)
        {
            return createCarryOverForDate(date, amount, null);
        }

        public Transaction createCarryOverForDate(DateTime date, double amount, Profile profile)
        {
            Transaction carryOver = new Transaction()
            {
                Type = "Carry"
            };
            return carryOver;
        }

        /// <summary>
        /// Maps a 1-based occurrence number to its date: Daily adds n-1 days, Weekly adds (n-1)*7
        /// days, and any other type adds n-1 months. RecurringPeriod is not applied because
        /// generateOccurrences numbers occurrences as unit offset plus one, so an every-2-months
        /// series has numbers 1, 3, 5. Example: Monthly from Jan 31 with number 2 gives
        /// AddMonths(1), which clamps to February's last day.
        /// </summary>
        public DateTime getOccurrenceDate(int occurrenceNumber, RecurringTransaction recurringTransaction)
        {
            if (recurringTransaction.RecurringType == "Daily")
            {
                return recurringTransaction.Date.AddDays(occurrenceNumber - 1);
            }
            else if (recurringTransaction.RecurringType == "Weekly")
            {
                return recurringTransaction.Date.AddDays((occurrenceNumber - 1) * 7);
            }
            return recurringTransaction.Date.AddMonths(occurrenceNumber - 1);
        }

        /// <summary>
        /// Repairs a series whose category no longer resolves by copying category, profile, type,
        /// amount and note from the transaction, saving only when save is true. Returns true when
        /// the series category is valid (nothing changed) or was repaired. Returns false when there
        /// is no series, when both share the same unresolved category, or when the transaction's
        /// category does not resolve either.
        /// </summary>
        public bool fixCorruptRecurringTransaction(Transaction transaction, RecurringTransaction recurringTransaction, bool save)
        {
            if (recurringTransaction == null)
            {
                return false;
            }

            Category c = CategoryManager.Instance.getCategory(recurringTransaction.CategoryId);
            if (c != null)
            {
                return true;
            }

            // try to fix invalid recurring transaction entries
            if (transaction.CategoryId == recurringTransaction.CategoryId)
            {
                // Don't need to fix
                return false;
            }

            // try to look up the transaction's category id
            c = CategoryManager.Instance.getCategory(transaction.CategoryId);
            // Only a resolvable transaction category is used as the repair source. The copied
            // fields overwrite the series template that createOccurrence builds later occurrences
            // from.
            if(c != null)
            {
                Utils.logDebug("FIX RECURRING TRANSACTION!!!");
                recurringTransaction.CategoryId = transaction.CategoryId;
                recurringTransaction.ProfileId = transaction.ProfileId;
                recurringTransaction.Type = transaction.Type;
                recurringTransaction.Amount = transaction.Amount;
                recurringTransaction.Note = transaction.Note;
                if (save)
                {
                    STDatabase.SaveItem<RecurringTransaction>(recurringTransaction);
                }
                return true;
            }
            return false;
        }

        public Transaction cloneTransaction(Transaction transaction)
        {
            return cloneTransaction(transaction, false, true);
        }

        /// <summary>
        /// Saves a new Transaction with the same profile, date, type, category, amount and note.
        /// The copy has no recurrence unless includeRecurring is set and the source is recurring.
        /// The copy is added to TransactionsDictionary only when cache is true and the source
        /// passes the active-profile and DateRange test.
        /// </summary>
        public Transaction cloneTransaction(Transaction transaction, bool includeRecurring, bool cache)
        {
            Transaction clonedTransaction = new Transaction()
            {
                ProfileId = transaction.ProfileId,
                Date = transaction.Date,
                Type = transaction.Type,
                CategoryId = transaction.CategoryId,
                Category = transaction.Category,
                Amount = transaction.Amount,
                Note = transaction.Note
            };

            if(includeRecurring && transaction.Recurring)
            {
                // Make a copy of the RecurringTransaction stuffs, breaking the original transaction away from the original RecurringTransaction settings
                RecurringTransaction recurringTransaction = newRecurringTransaction(clonedTransaction);
                // The new series starts from the clone through newRecurringTransaction; its
                // Monthly/1 defaults are overwritten here with the source's period, type and end
                // date.
                recurringTransaction.RecurringPeriod = transaction.RecurringTransaction.RecurringPeriod;
                recurringTransaction.RecurringType = transaction.RecurringTransaction.RecurringType;
                recurringTransaction.EndDate = transaction.RecurringTransaction.EndDate;

                clonedTransaction.RecurringTransaction = recurringTransaction;
                clonedTransaction.RecurringTransactionId = recurringTransaction.Id;
                clonedTransaction.Recurring = true;

                // The new series record is saved before the clone transaction itself.
                STDatabase.SaveItem<RecurringTransaction>(clonedTransaction.RecurringTransaction);
            }

            STDatabase.SaveItem<Transaction>(clonedTransaction);
            // The cache test reads the source's profile and date, which the clone shares.
            if (cache && isInActiveProfile(transaction) && DateUtils.isDateContainedInRange(transaction.Date, StrategyManager.Instance.DateRange)) 
            {
                TransactionsDictionary.Add(clonedTransaction.Id, clonedTransaction);
            }

            return clonedTransaction;
        }

        /// <summary>
        /// Builds an unsaved series template from a transaction's fields with a Monthly, every-1
        /// default; nothing is saved here.
        /// </summary>
        public RecurringTransaction newRecurringTransaction(Transaction transaction)
        {
            RecurringTransaction recurringTransaction = new RecurringTransaction()
            {
                ProfileId = transaction.ProfileId,
                Date = transaction.Date,
                Type = transaction.Type,
                CategoryId = transaction.CategoryId,
                Amount = transaction.Amount,
                Note = transaction.Note,
                RecurringType = "Monthly",
                RecurringPeriod = 1
            };
            return recurringTransaction;
        }

        /// <summary>
        /// Pushes the transaction's profile, date, type, category, amount and note into its
        /// attached series, in memory only. It is called before occurrences are rebuilt so the new
        /// rows carry the edited values. RecurringTransaction must be non-null.
        /// </summary>
        public void refreshRecurringTransaction(Transaction transaction)
        {
            transaction.RecurringTransaction.ProfileId = transaction.ProfileId;
            transaction.RecurringTransaction.Date = transaction.Date;
            transaction.RecurringTransaction.Type = transaction.Type;
            transaction.RecurringTransaction.CategoryId = transaction.CategoryId;
            transaction.RecurringTransaction.Amount = transaction.Amount;
            transaction.RecurringTransaction.Note = transaction.Note;
        }

        /// <summary>
        /// Saves one occurrence copied from the series template with the given 1-based number and
        /// date, linked back through RecurringTransactionId. The row is stored in every case, but
        /// it is appended to cache only when it belongs to the active profile and falls inside
        /// StrategyManager's DateRange. cache must therefore not be null.
        /// </summary>
        public Transaction createOccurrence(int occurrenceNumber, DateTime date, RecurringTransaction recurringTransaction, List<Transaction> cache)
        {
            Transaction transaction = new Transaction
            {
                ProfileId = recurringTransaction.ProfileId,
                Date = date,
                Type = recurringTransaction.Type,
                CategoryId = recurringTransaction.CategoryId,
                Amount = recurringTransaction.Amount,
                Note = recurringTransaction.Note,
                Recurring = true,
                OccurrenceNumber = occurrenceNumber,
                RecurringTransactionId = recurringTransaction.Id,
                RecurringTransaction = recurringTransaction
            };

            STDatabase.SaveItem<Transaction>(transaction);

            if (isInActiveProfile(transaction) && DateUtils.isDateContainedInRange(date, StrategyManager.Instance.DateRange))
            {
                cache.Add(transaction);
            }

            return transaction;
        }

        /// <summary>
        /// Expands each series starting at its own Date up to endDate. All series share one cache
        /// list, and the new occurrences are concatenated into the returned list.
        /// </summary>
        public List<Transaction> generateAllOccurrences(List<RecurringTransaction> recurringTransactions, DateTime startDate, DateTime endDate, List<Transaction> cache)
        {
            List<Transaction> occurrencesToReturn = new List<Transaction>();

            foreach (RecurringTransaction recurringTransaction in recurringTransactions)
            {
                occurrencesToReturn.AddRange(generateOccurrences(recurringTransaction, recurringTransaction.Date, endDate, cache));
            }

            return occurrencesToReturn;
        }

        /// <summary>
        /// Creates the missing occurrences of one series between startDate and endDate and returns
        /// them. Each branch converts both dates to whole-unit offsets from the series Date, starts
        /// at the first offset aligned to RecurringPeriod, and steps by RecurringPeriod; the
        /// occurrence number is offset + 1. Numbers inside the stored MinOccurrence..MaxOccurrence
        /// band are skipped, the band widens as rows are made, and the series is saved at the end.
        /// </summary>
        public List<Transaction> generateOccurrences(RecurringTransaction recurringTransaction, DateTime startDate, DateTime endDate, List<Transaction> cache)
        {
            // Two-element window used by the in-range test in each branch.
            List<DateTime> strategyDateRange = new List<DateTime>();
            strategyDateRange.Add(startDate);
            strategyDateRange.Add(endDate);

            List<Transaction> newOccurrences = new List<Transaction>();
            DateTime rTDate = recurringTransaction.Date;
            DateTime? rTEndDate = recurringTransaction.EndDate;

            // Day offsets from the series start. A negative daysDifference means endDate precedes
            // the series, and each branch treats that as nothing to generate.
            int daysDiffCal = DateUtils.getDaysBetweenDates(rTDate, startDate);
            int daysDifference = DateUtils.getDaysBetweenDates(rTDate, endDate);

            int DAYS_PER = 0;
            int WEEKS_PER = 0;
            int MONTHS_PER = 0;

            if (recurringTransaction.RecurringType == "Monthly")
            {
                MONTHS_PER = recurringTransaction.RecurringPeriod;
            }
            else if (recurringTransaction.RecurringType == "Weekly")
            {
                WEEKS_PER = recurringTransaction.RecurringPeriod;
            }
            else if (recurringTransaction.RecurringType == "Daily")
            {
                DAYS_PER = recurringTransaction.RecurringPeriod;
            }

            // Generate new occurrences if needed
            if (recurringTransaction.RecurringType == "Daily")
            {
                // This early return also skips the series save at the end, so the stored band
                // stays as it was.
                if (daysDifference < 0 ) return newOccurrences;

                int minOccurrence = recurringTransaction.MinOccurrence;
                int maxOccurrence = recurringTransaction.MaxOccurrence;

                // Resumes from the first known occurrence or the window start, whichever is later,
                // then rounds up to a multiple of the period. Example: period 3, no prior
                // occurrences, window starting 4 days after the series: 4 % 3 = 1, so 3 - 1 = 2 is
                // added and the walk starts at offset 6. A RecurringPeriod of 0 makes the modulo
                // throw DivideByZeroException.
                int numOccurrence = minOccurrence > 0 ? Math.Max(minOccurrence - 1, daysDiffCal) : daysDiffCal;
                if (numOccurrence % DAYS_PER != 0)
                {
                    numOccurrence += DAYS_PER - (Math.Max(0, daysDiffCal) % DAYS_PER);
                }

                // Example: period 1, band 1..10 already generated, window starting at the series
                // Date. Numbers 1 to 10 are skipped, and the walk creates 11 onward, raising
                // MaxOccurrence to the last number it creates.
                for (int occurrenceNumber = numOccurrence; occurrenceNumber <= daysDifference; occurrenceNumber += DAYS_PER)
                {
                    // Band test: with minOccurrence 0 the series has no rows yet; otherwise only
                    // numbers below or above the stored band are new.
                    if (minOccurrence == 0 || occurrenceNumber + 1 < minOccurrence || occurrenceNumber + 1 > maxOccurrence)
                    {
                        DateTime occurrenceDate = rTDate.AddDays(occurrenceNumber);
                        // Offsets rise, so the first date past the end date ends the walk.
                        if(rTEndDate != null && occurrenceDate > (DateTime)rTEndDate)
                        {
                            break;
                        }
                        // Interior offsets are accepted without a date check; only the first and
                        // last offsets of the walk must fall inside the window.
                        if((occurrenceNumber > numOccurrence && occurrenceNumber < daysDifference) || 
                            DateUtils.isDateContainedInRange(occurrenceDate, strategyDateRange))
                        {
                            newOccurrences.Add(createOccurrence(occurrenceNumber + 1, occurrenceDate, recurringTransaction, cache));
                            // The test uses the local copy read before the loop, so it stays true
                            // throughout the loop. MinOccurrence becomes 1, not the first number
                            // actually created.
                            if (minOccurrence == 0)
                            {
                                recurringTransaction.MinOccurrence = 1;
                            }
                            recurringTransaction.MaxOccurrence = occurrenceNumber + 1;
                        }
                    }
                }
            }
            else if (recurringTransaction.RecurringType == "Weekly")
            {
                // Mirrors the daily branch with week offsets; each offset moves seven days from
                // the series Date.
                int weeksDiffCal = DateUtils.getWeeksBetweenDates(rTDate, startDate);
                int weeksDifference = DateUtils.getWeeksBetweenDates(rTDate, endDate);
                if (daysDifference < 0 ) return newOccurrences;

                int minOccurrence = recurringTransaction.MinOccurrence;
                int maxOccurrence = recurringTransaction.MaxOccurrence;

                int numOccurrence = minOccurrence > 0 ? Math.Max(minOccurrence - 1, weeksDiffCal) : weeksDiffCal;
                if (numOccurrence % WEEKS_PER != 0)
                {
                    numOccurrence += WEEKS_PER - (Math.Max(0, weeksDiffCal) % WEEKS_PER);
                }

                for (int occurrenceNumber = numOccurrence; occurrenceNumber <= weeksDifference; occurrenceNumber += WEEKS_PER)
                {
                    if (minOccurrence == 0 || occurrenceNumber + 1 < minOccurrence || occurrenceNumber + 1 > maxOccurrence)
                    {
                        DateTime occurrenceDate = rTDate.AddDays(occurrenceNumber * 7);
                        if (rTEndDate != null && occurrenceDate > (DateTime)rTEndDate)
                        {
                            break;
                        }
                        if ((occurrenceNumber > numOccurrence && occurrenceNumber < weeksDifference) || 
                            DateUtils.isDateContainedInRange(occurrenceDate, strategyDateRange))
                        {
                            newOccurrences.Add(createOccurrence(occurrenceNumber + 1, occurrenceDate, recurringTransaction, cache));
                            if (minOccurrence == 0)
                            {
                                recurringTransaction.MinOccurrence = 1;
                            }
                            recurringTransaction.MaxOccurrence = occurrenceNumber + 1;
                        }
                    }
                }
            }
            else if (recurringTransaction.RecurringType == "Monthly")
            {
                // Mirrors the daily branch with month offsets. Each date is computed from the
                // series Date, not from the previous occurrence, so a series on the 31st clamps in
                // short months and returns to the 31st afterwards.
                int moCountDiffCal = DateUtils.getMonthsBetweenDates(rTDate, startDate);
                int moCountDifference = DateUtils.getMonthsBetweenDates(rTDate, endDate);
                if (daysDifference < 0 ) return newOccurrences;

                int minOccurrence = recurringTransaction.MinOccurrence;
                int maxOccurrence = recurringTransaction.MaxOccurrence;

                int numOccurrence = minOccurrence > 0 ? Math.Max(minOccurrence - 1, moCountDiffCal) : moCountDiffCal;
                if (numOccurrence % MONTHS_PER != 0)
                {
                    numOccurrence += MONTHS_PER - (Math.Max(0, moCountDiffCal) % MONTHS_PER);
                }

                for (int occurrenceNumber = numOccurrence; occurrenceNumber <= moCountDifference; occurrenceNumber += MONTHS_PER)
                {
                    if (minOccurrence == 0 || occurrenceNumber + 1 < minOccurrence || occurrenceNumber + 1 > maxOccurrence)
                    {
                        DateTime occurrenceDate = rTDate.AddMonths(occurrenceNumber);
                        if (rTEndDate != null && occurrenceDate > (DateTime)rTEndDate)
                        {
                            break;
                        }
                        if ((occurrenceNumber > numOccurrence && occurrenceNumber < moCountDifference) ||
                            DateUtils.isDateContainedInRange(occurrenceDate, strategyDateRange))
                        {
                            newOccurrences.Add(createOccurrence(occurrenceNumber + 1, occurrenceDate, recurringTransaction, cache));
                            if (minOccurrence == 0)
                            {
                                recurringTransaction.MinOccurrence = 1;
                            }
                            recurringTransaction.MaxOccurrence = occurrenceNumber + 1;
                        }
                    }
                }
            }

            // Persists the series with its widened band, along with any fields changed on it in
            // memory before this call.
            STDatabase.SaveItem<RecurringTransaction>(recurringTransaction);

            return newOccurrences;
        }

        /// <summary>
        /// Generates and caches occurrences for a transaction's series. Generation ends at the
        /// later of StrategyManager's DateRange end and the end of the range computed from the
        /// range_frequency option, so both ranges are filled.
        /// </summary>
        public void createOccurrences(Transaction transaction)
        {
            RecurringTransaction recurringTransaction = transaction.RecurringTransaction;

            List<DateTime> occurrenceDateRange = DateUtils.getDateRange(0, (DateUtils.Frequency)appService.getOptionValueForKey("range_frequency", typeof(int))
                                                    , StrategyManager.Instance.MonthStartDay, 
                                                    StrategyManager.Instance.WeekStartDay,false);
            List<DateTime> dateRange = StrategyManager.Instance.DateRange;
         
            // A series starting after both range ends has nothing to generate yet.
            if (recurringTransaction.Date > occurrenceDateRange[1] && recurringTransaction.Date > dateRange[1])
            {
                return;
            }

            // Generation starts at the series Date; numbers already made are skipped through the
            // MinOccurrence/MaxOccurrence band.
            DateTime occurrenceStartDate = recurringTransaction.Date;
            DateTime occurrenceEndDate = dateRange[1] > occurrenceDateRange[1] ? dateRange[1] : occurrenceDateRange[1];

            // All occurrence saves and the final series save run inside one database transaction.
            // Only occurrences that passed createOccurrence's profile and range filter reach
            // newTransactions and the cache.
            STDatabase.RunInTransactionStatic(() =>
            {
                List<Transaction> newTransactions = new List<Transaction>();
                generateOccurrences(recurringTransaction, occurrenceStartDate, occurrenceEndDate, newTransactions);

                foreach (Transaction newTransaction in newTransactions)
                {
                    TransactionsDictionary.Add(newTransaction.Id, newTransaction);
                }
            });
        }

        /// <summary>
        /// Deletes every stored occurrence of the series from the cache and the database, then
        /// resets the band to 0 so the next generateOccurrences call starts over from number 1. The
        /// reset is only in memory; the series save at the end of generateOccurrences persists it.
        /// </summary>
        public void deleteOccurrences(Transaction transaction)
        {
            RecurringTransaction recurringTransaction = transaction.RecurringTransaction;

            foreach (Transaction occurrence in recurringTransaction.getOccurrences())
            {
                TransactionsDictionary.Remove(occurrence.Id);
                STDatabase.DeleteTransaction(occurrence);
            }
            recurringTransaction.MinOccurrence = 0;
            recurringTransaction.MaxOccurrence = 0;
        }

        /// <summary>
        /// Removes a whole series: each occurrence from the cache and the database, and then the
        /// series record.
        /// </summary>
        public void deleteRecurring(Transaction transaction)
        {
            RecurringTransaction recurringTransaction = transaction.RecurringTransaction;

            if (recurringTransaction == null)
            {
                return;  // should not happen
            }
            foreach (Transaction occurrence in recurringTransaction.getOccurrences())
            {
                TransactionsDictionary.Remove(occurrence.Id);
                STDatabase.DeleteTransaction(occurrence);
            }
            STDatabase.DeleteRecurringTransaction(recurringTransaction);
        }

        /// <summary>
        /// Applies a saved edit or delete. The delete modes are checked first, so they take effect
        /// regardless of the recurring flags. The remaining branches compare WasRecurring with
        /// Recurring to choose between detach, attach, series edit and plain save. Whichever branch
        /// ran, cached carry-over entries for the transaction's profile are cleared last.
        /// </summary>
        public void updateRecurringTransaction(Transaction transaction, EditMode editMode, bool sync = false)
        {
            bool wasRecurring = transaction.WasRecurring;
            bool isRecurring = transaction.Recurring;

            if (editMode == EditMode.DeleteAll) // DELETE BUTTON, ALL RECURRING
            {
                deleteRecurring(transaction);
            }
            else if (editMode == EditMode.DeleteSingle) // DELETE BUTTON, SINGLE RECURRING
            {
                // Only this occurrence is removed. The series band is unchanged, so
                // generateOccurrences will not recreate this number.
                STDatabase.DeleteTransaction(transaction);
                TransactionsDictionary.Remove(transaction.Id);
            }
            else if (wasRecurring && !isRecurring) // DETACH RECURRING
            {
                // delete all occurrences and recurring transaction
                Transaction clonedTransaction = cloneTransaction(transaction);
                // The standalone copy is saved and cached by cloneTransaction before the series,
                // including this transaction's own row, is deleted.
                deleteRecurring(transaction);
            }
            else if (!wasRecurring && isRecurring) // ATTACH RECURRING
            {
                // Attach: the series is repaired and its occurrences generated from its Date. The
                // original standalone row is then removed from the cache and the database, leaving
                // the generated occurrences in its place.
                fixCorruptRecurringTransaction(transaction, transaction.RecurringTransaction, true);

                createOccurrences(transaction);
                TransactionsDictionary.Remove(transaction.Id);
                STDatabase.DeleteTransaction(transaction);
            }
            else if (wasRecurring && isRecurring) // EDIT BUTTON HAS 2 options (SINGLE/FUTURE RECURRING), EDIT RECURRING
            {
                // Edit of a series. UpdateSingle is not exclusive: after this occurrence is saved,
                // the else-if below still runs when the recurrence settings changed.
                fixCorruptRecurringTransaction(transaction, transaction.RecurringTransaction, true);

                // update settings
                if(editMode == EditMode.UpdateSingle) // EDIT BUTTON, SINGLE RECURRING
                {
                    STDatabase.SaveItem(transaction);
                    if (isInActiveProfile(transaction) && DateUtils.isDateContainedInRange(transaction.Date, StrategyManager.Instance.DateRange))
                    {
                        TransactionsDictionary[transaction.Id] = transaction;
                    }
                }

                if (editMode == EditMode.UpdateFuture) // EDIT BUTTON, FUTURE RECURRING
                {
                    // Split: the clone starts a new series with the same period, type and end
                    // date. It is not cached here because createOccurrences caches that series'
                    // occurrences below.
                    Transaction futureTransation = cloneTransaction(transaction, true, false);
                    DateTime occurrenceDate = getOccurrenceDate(transaction.OccurrenceNumber, transaction.RecurringTransaction);
                    // The old series ends the day before whichever is earlier, this occurrence's
                    // computed date or the edited date. Example: occurrence 3 of a monthly series
                    // from Jan 15 gives Mar 15, so the end is Mar 14. If the date was moved to Mar
                    // 10, the end becomes Mar 9.
                    DateTime endDate = occurrenceDate.AddDays(-1);
                    if (endDate >= transaction.Date)
                    {
                        endDate = transaction.Date.AddDays(-1);
                    }
                    transaction.RecurringTransaction.EndDate = endDate;

                    // NEEDS SYNCING
                    if(sync)
                    {
                        // The sync log receives an update for the trimmed original series and an
                        // insert for the clone.
                        DropboxManager.logTransaction(transaction, getOriginalKeys(transaction), DropboxManager.LogType.kLogUpdate);
                        DropboxManager.logTransaction(futureTransation, null, DropboxManager.LogType.kLogInsert);
                    }

                    // Occurrences dated after the new end date are removed, and the old series
                    // record is removed too if the cut reaches number 1.
                    applyEndDateDeletions(transaction.RecurringTransaction);

                    // delete previous occurrences and create new modified occurrences, filling up the whole period
                    STDatabase.DeleteTransaction(futureTransation);
                    // The clone's own row was just deleted; the new series starts on the clone's
                    // date, so generation recreates an occurrence for that date.
                    createOccurrences(futureTransation);
                }
                else if(recurringHasChanged(transaction))
                {
                    // A type or period change invalidates every existing date, so the series is
                    // refreshed from the transaction and rebuilt from number 1. A change to the
                    // end date only trims occurrences past the end and extends the series up to
                    // the current ranges.
                    if (recurringPeriodHasChanged(transaction))
                    {
                        refreshRecurringTransaction(transaction);
                        // delete all of this recurring transaction's occurrences and recreate them with up to date recurring settings
                        deleteOccurrences(transaction);
                        createOccurrences(transaction);
                    }
                    else 
                    {
                        applyEndDateDeletions(transaction.RecurringTransaction);
                        createOccurrences(transaction);
                    }
                }
            }
            else // SINGLE and NON RECURRING TRANSACTION
            {
                STDatabase.SaveItem(transaction);
                // A transaction moved to another profile or outside DateRange is dropped from the
                // cache but stays saved.
                if (isInActiveProfile(transaction) && DateUtils.isDateContainedInRange(transaction.Date, StrategyManager.Instance.DateRange))
                {
                    TransactionsDictionary[transaction.Id] = transaction;
                }
                else
                {
                    TransactionsDictionary.Remove(transaction.Id);
                }
            }

            // Runs after every branch, deletes included.
            deleteCachedCarrys(ProfileManager.Instance.getProfile(transaction.ProfileId), transaction);
        }

        /// <summary>
        /// Deletes occurrences dated after the series EndDate from the cache and the database, then
        /// adjusts the band. Int32.MaxValue means nothing was deleted. A lowest deleted number of 1
        /// means no occurrence survives, so the series record goes too. Otherwise MaxOccurrence
        /// becomes that number minus RecurringPeriod, the last surviving number: period 2 with
        /// numbers 1, 3, 5, 7, cut at 5, leaves 3. The new band is not saved here.
        /// </summary>
        private void applyEndDateDeletions(RecurringTransaction recurringTransaction)
        {
            if (recurringTransaction.EndDate == null)
            {
                return;
            }
            int minOccurrenceNumber = Int32.MaxValue;

            List<Transaction> occurrences = recurringTransaction.getOccurrences();

            foreach (Transaction occurrence in occurrences)
            {
                if (occurrence.Date > (DateTime)recurringTransaction.EndDate)
                {
                    TransactionsDictionary.Remove(occurrence.Id);
                    STDatabase.DeleteTransaction(occurrence);
                    if (occurrence.OccurrenceNumber < minOccurrenceNumber)
                    {
                        minOccurrenceNumber = occurrence.OccurrenceNumber;
                    }
                }
            }

            if (minOccurrenceNumber == 1)
            {
                STDatabase.DeleteRecurringTransaction(recurringTransaction);
                return;
            }

            if(minOccurrenceNumber > 0 && minOccurrenceNumber < Int32.MaxValue)
            {
                recurringTransaction.MaxOccurrence = minOccurrenceNumber - recurringTransaction.RecurringPeriod;
            }
        }

        /// <summary>
        /// Returns the cached Category matching the editor's Category.Id, or a new Category flagged
        /// IsNew when that id is not in CategoriesDictionary. The editor's Category must not be
        /// null.
        /// </summary>
        public Category getPersistedCategory(TransactionViewModel transaction)
        {
            Category category;
            
            if (!CategoryManager.Instance.CategoriesDictionary.TryGetValue(transaction.Category.Id, out category))
            {
                category = new Models.Category { IsNew = true };
            }

            return category;
        }

        /// <summary>
        /// Loads the series by the editor's RecurringTransactionId from STDatabase, or returns a
        /// new series flagged IsNew when none is stored.
        /// </summary>
        public RecurringTransaction getPersistedRecurringTransaction(TransactionViewModel transactionEditor)
        {
            RecurringTransaction recurringTransaction = STDatabase.GetItem<RecurringTransaction>(transactionEditor.RecurringTransactionId);
            if(recurringTransaction == null)
            {
                recurringTransaction = new Models.RecurringTransaction { IsNew = true };
            }

            return recurringTransaction;
        }

        public Transaction getPersistedTransaction(TransactionViewModel transactionEditor)
        {
            //If the transaction is already in the cache, return it, otherwise return a new transaction!!
            Transaction transaction;

            // Looks only in TransactionsDictionary, not in STDatabase, unlike
            // getPersistedRecurringTransaction.
            if (!TransactionsDictionary.TryGetValue(transactionEditor.Id, out transaction))
            {
                transaction = new Models.Transaction { IsNew = true };
            }

            return transaction;
        }
    }
}
