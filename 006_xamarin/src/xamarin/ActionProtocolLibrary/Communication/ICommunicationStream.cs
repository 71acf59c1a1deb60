/*
 * Closes the TCP connection with a message.
 */
namespace QuavaRel.ActionProtocol.Communication
{
    internal interface ICommunicationStream
    {
        void CloseTcpConnection(string message);
    }
}
