/*
 * Pairs a category view model with the add flag and placement it inherits from EntityMessage.
 */
using SpendingTracker.ViewModels;

namespace SpendingTracker;
public class CategoryMessage : EntityMessage
{
    /// <summary>
    /// Without a placement argument, this defaults to AppBarRight, so isAppBar() returns true for
    /// any message built this way.
    /// </summary>
    public CategoryMessage(CategoryViewModel category, bool adding)
        : this(category, adding, PlacementType.AppBarRight)
    {
        Category = category;
        Adding = adding;
    }
    public CategoryMessage(CategoryViewModel category, bool adding, PlacementType placement)
    {
        Category = category;
        Adding = adding;
        Placement = placement;
    }
    public CategoryViewModel Category { get; private set; }
}
