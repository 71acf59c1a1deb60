/*
 * Parses the message packets held in a byte buffer into an array.
 */
using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal interface IMessagePacketFactory
    {
        MessagePacket[] UnmarshalMessages(ByteBuffer buffer);
    }
}
