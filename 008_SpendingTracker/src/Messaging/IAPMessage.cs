/*
 * Carries one of three message kinds plus an optional price string. The price is null whenever the
 * constructor is called without one.
 */
namespace SpendingTracker;
public class IAPMessage
{
    public IAPMessage(MessageType type, string price = null)
    {
        Type = type;
        Price = price;
    }
    public string Price { get; private set; }
    public MessageType Type { get; private set; }

    public enum MessageType
    {
        RemoveAds,
        ShowAds,
        GotPrice
    }
}
