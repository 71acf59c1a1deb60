/*
 * Base for entity messages: it holds an add flag and a placement, and can tell whether the
 * placement is an app bar.
 */
namespace SpendingTracker;

public class EntityMessage
{
    public bool Adding { get; set; }
    public PlacementType Placement { get; set; }

    /// <summary>
    /// True only for AppBarLeft and AppBarRight; Relative and First both return false.
    /// </summary>
    public bool isAppBar()
    {
        return Placement == PlacementType.AppBarRight || Placement == PlacementType.AppBarLeft;
    }
    public enum PlacementType
    {
        AppBarLeft,
        AppBarRight,
        Relative,
        First
    }
}
