/*
 * Computes per-category income, expense, carry and transfer totals for the current strategy
 * period, stores and reads the transaction sort and grouping options, and counts rows in the
 * Transaction table. Options are kept through appService as lowercase string values under
 * "sort_order" and "group_by". The getters map those strings back to enums and fall back to a
 * default. The setters take an enum-name tag, parse it, and write the matching string, so a
 * written value always reads back as the same enum. Counts go through raw SQL on STDatabase.
 */
using System;
using System.Linq;
using Android.App;
using GalaSoft.MvvmLight.Ioc;
using SpendingTracker.Database;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SQLite;

namespace SpendingTracker.Managers
{
    /**
     *  Transaction Manager is a singleton and in charge of all Transaction issues
     */
    public sealed partial class TransactionManager
    {
        #region Singleton

        /// <summary>
        /// Lazy builds the single instance on first access to its Value, and its default mode
        /// builds it at most once even across threads.
        /// </summary>
        private static readonly Lazy<TransactionManager> instance = new Lazy<TransactionManager>(
            () => new TransactionManager());

        #endregion

        /// <summary>
        /// Runs four separate queries, each filtered by this category's Id, the inclusive range
        /// startDate..endDate, and one Type, and sums Amount. For example, in-range rows Income 50,
        /// Expense 20 and Expense 5 give totals of 50, 25, 0 and 0.
        /// </summary>
        public PeriodSummary getCategoryPeriodSummary(Category category)
        {
            // Both bounds are read once, so all four queries use the same range.
            var startDate = StrategyManager.Instance.StartDate;
            var endDate = StrategyManager.Instance.EndDate;
            var totalIncome = STDatabase.TableWhere<Transaction>(t => 
            t.CategoryId == category.Id && t.Date >= startDate && t.Date <= endDate  && t.Type == "Income").Sum(p1 => p1.Amount);
            var totalExpense = STDatabase.TableWhere<Transaction>(t => 
            t.CategoryId == category.Id && t.Date >= startDate && t.Date <= endDate && t.Type == "Expense").Sum(p1 => p1.Amount);
            var totalCarry = STDatabase.TableWhere<Transaction>(t => 
            t.CategoryId == category.Id && t.Date >= startDate && t.Date <= endDate && t.Type == "Carry").Sum(p1 => p1.Amount);
            var totalTransfer = STDatabase.TableWhere<Transaction>(t => 
            t.CategoryId == category.Id && t.Date >= startDate && t.Date <= endDate && t.Type == "Transfer").Sum(p1 => p1.Amount);
            // setFrom fills the summary with the range and the four totals before it is returned.
            var periodSummary = new PeriodSummary(appService);
            periodSummary.setFrom(startDate, endDate, totalIncome, totalExpense, totalCarry, totalTransfer);
            return periodSummary;
        }

        public SortType getSortOrder()
        {
            // A missing or unrecognised stored value matches none of the branches and falls
            // through to Date_Desc.
            var sort_order = (string)appService.getOptionValueForKey("sort_order", typeof(string));
            if (sort_order == "date_desc")
                return SortType.Date_Desc;
            else if (sort_order == "date_asc")
                return SortType.Date_Asc;
            else if (sort_order == "amount_desc")
                return SortType.Amount_Desc;
            else if (sort_order == "amount_asc")
                return SortType.Amount_Asc;
            else if (sort_order == "name_asc")
                return SortType.Name_Asc;
            else if (sort_order == "name_desc")
                return SortType.Name_Desc;
            else //Sort By Date Desc by Default
                return SortType.Date_Desc;
        }
        public GroupBy getGroupBy()
        {
            // As with sort order, any value other than the three known strings yields
            // Do_Not_Group.
            var group_by = (string)appService.getOptionValueForKey("group_by", typeof(string));
            if (group_by == "do_not_group")
                return GroupBy.Do_Not_Group;
            else if (group_by == "group_by_day")
                return GroupBy.Group_By_Day;
            else if (group_by == "group_by_cat")
                return GroupBy.Group_By_Cat;
            else //Do Not Group By Default
                return GroupBy.Do_Not_Group;
        }

        public void setSortOrder(String sortTag)
        {
            // The tag is parsed as a SortType name, ignoring case, so "date_asc" and "Date_Asc"
            // both give Date_Asc. An unknown name throws before anything is written. A numeric tag
            // such as "42" parses to an undefined value and lands in the default branch.
            switch (getSortOrder(sortTag))
            {
                case SortType.Date_Desc:
                    appService.setOptionValueForKey("sort_order", "date_desc");
                    break;
                case SortType.Date_Asc:
                    appService.setOptionValueForKey("sort_order", "date_asc");
                    break;
                case SortType.Amount_Desc:
                    appService.setOptionValueForKey("sort_order", "amount_desc");
                    break;
                case SortType.Amount_Asc:
                    appService.setOptionValueForKey("sort_order", "amount_asc");
                    break;
                case SortType.Name_Asc:
                    appService.setOptionValueForKey("sort_order", "name_asc");
                    break;
                case SortType.Name_Desc:
                    appService.setOptionValueForKey("sort_order", "name_desc");
                    break;
                default:
                    appService.setOptionValueForKey("sort_order", "date_desc");
                    break;
            }
        }
        public void setGroupBy(String groupByTag)
        {
            // Parsing is delegated to getGroupBy(string), and writing to the enum overload below.
            var groupBy = getGroupBy(groupByTag);
            setGroupBy(groupBy);
        }
        public void setGroupBy(GroupBy groupBy)
        {
            // These strings are the ones getGroupBy() compares against, so each case round-trips.
            switch (groupBy)
            {
                case GroupBy.Do_Not_Group:
                    appService.setOptionValueForKey("group_by", "do_not_group");
                    break;
                case GroupBy.Group_By_Day:
                    appService.setOptionValueForKey("group_by", "group_by_day");
                    break;
                case GroupBy.Group_By_Cat:
                    appService.setOptionValueForKey("group_by", "group_by_cat");
                    break;
                default:
                    appService.setOptionValueForKey("group_by", "do_not_group");
                    break;
            }
        }

        public SortType getSortOrder(String sortTag)
        {
            // Enum.Parse with ignoreCase true throws ArgumentException for a name that matches no
            // member and ArgumentNullException for null.
            return (SortType)Enum.Parse(typeof(SortType), sortTag, true);
        }

        public GroupBy getGroupBy(String groupByTag)
        {
            return (GroupBy)Enum.Parse(typeof(GroupBy), groupByTag, true);
        }

        /*
         * Returns true if any non-Carry transactions exist for the specified profile.
         */
        public bool hasTransactionsForProfile(int? profileId)
        {
            // A missing profile needs "is null", because "ProfileId = ?" bound to null never
            // matches in SQL. Carry rows are excluded in both branches.
            if (!profileId.HasValue)
                return STDatabase.ExecuteScalarStatic<int>("select count(*) from [Transaction] where ProfileId is null and Type != 'Carry'") > 0;
            return STDatabase.ExecuteScalarStatic<int>("select count(*) from [Transaction] where ProfileId = ? and Type != 'Carry'", profileId.Value) > 0;
        }

        /*
         * Returns the count of non-Carry transactions for the specified profile.
         */
        public int getTransactionCountForProfile(int? profileId)
        {
            // Uses the same null split and Carry exclusion as hasTransactionsForProfile, but
            // returns the raw count.
            if (!profileId.HasValue)
                return STDatabase.ExecuteScalarStatic<int>("select count(*) from [Transaction] where ProfileId is null and Type != 'Carry'");
            return STDatabase.ExecuteScalarStatic<int>("select count(*) from [Transaction] where ProfileId = ? and Type != 'Carry'", profileId.Value);
        }

        /*
         * Returns true if any transactions exist for the specified category.
         */
        public bool hasTransactionsForCategory(int categoryId)
        {
            // Unlike the profile queries, this counts rows of every Type, Carry included.
            return STDatabase.ExecuteScalarStatic<int>("select count(*) from [Transaction] where CategoryId = ?", categoryId) > 0;
        }

        /*
         * Returns the count of transactions for the specified category.
         */
        public int getTransactionCountForCategory(int categoryId)
        {
            // Uses the same filter as hasTransactionsForCategory, so it returns a non-zero count
            // exactly when that method returns true.
            return STDatabase.ExecuteScalarStatic<int>("select count(*) from [Transaction] where CategoryId = ?", categoryId);
        }
    }
}
