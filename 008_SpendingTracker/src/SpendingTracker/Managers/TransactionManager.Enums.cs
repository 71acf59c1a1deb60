/*
 * Nested enums of the partial TransactionManager class naming transaction kinds, edit and delete
 * scopes, grouping choices and sort orders.
 */
namespace SpendingTracker.Managers
{
    public sealed partial class TransactionManager
    {
        public enum TransactionType
        {
            /// <summary>
            /// Values are ordinals from 0 in declaration order, so inserting or reordering members
            /// changes the number behind each name.
            /// </summary>
            Expense,
            Income,
            Transfer,
            Carry,
            All
        }

        public enum EditMode
        {
            UpdateSingle,
            UpdateFuture,
            DeleteSingle,
            DeleteFuture,
            DeleteAll,
            UpdateAll,
            None
        }

        public enum GroupBy
        {
            Do_Not_Group,
            Group_By_Day,
            Group_By_Cat,
        }

        public enum SortType
        {
            Date_Desc,
            Date_Asc,
            Amount_Desc,
            Amount_Asc,
            Name_Asc,
            Name_Desc,
        }

    }
}
