/*
 * Reports a lost connection with a message.
 */
namespace QuavaRel.ActionProtocol.Callback
{
    public interface IConnectionCallback
    {
        void ConnectionLost(string message);
    }
}
