/*
 * Carries a transaction view model along with the inherited add flag and placement; both
 * constructors end in one assignment path.
 */
using SpendingTracker.ViewModels;

namespace SpendingTracker;

public class TransactionMessage : EntityMessage
{
    /// <summary>
    /// Sets placement to AppBarRight, so isAppBar() is true for every message built with only two
    /// arguments.
    /// </summary>
    public TransactionMessage(TransactionViewModel transaction, bool adding)
        : this(transaction, adding, PlacementType.AppBarRight)
    {
    }
    public TransactionMessage(TransactionViewModel transaction, bool adding, PlacementType placement)
    {
        Transaction = transaction;
        Adding = adding;
        Placement = placement;
    }
    public TransactionViewModel Transaction { get; private set; }
}
