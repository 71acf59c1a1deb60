/*
 * Has no fields and no constructor arguments, so its type is its only content.
 */
namespace SpendingTracker;

public class SwitchTabsMessage
{
    public SwitchTabsMessage()
    {
    }
}
