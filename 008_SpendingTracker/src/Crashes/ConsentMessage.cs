/*
 * Has no fields or arguments, so an instance carries nothing beyond its type.
 */
namespace SpendingTracker;

public class ConsentMessage
{
    public ConsentMessage()
    {
    }
}
