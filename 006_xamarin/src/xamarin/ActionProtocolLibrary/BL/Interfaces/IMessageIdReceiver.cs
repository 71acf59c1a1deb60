/*
 * Receives the message id assigned to a sent packet.
 */
namespace QuavaRel.ActionProtocol.BL.Interfaces
{
    internal interface IMessageIdReceiver
    {
        void SetId(int messageId);
    }
}
