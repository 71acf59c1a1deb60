/*
 * Packet contract with a settable message id and a read-only total length.
 */
namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal interface IMessagePacket
    {
        int ID { get; set; }
        int LengthTotal { get; }
    }
}
