using System.Collections.Generic;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;

namespace QuavaRel.ActionProtocol.Protocol
{
    /// <summary>
    /// Outer frame of the action protocol: [u8 protocol version][u8 message count][u16 reserved][u16 total length incl. header],
    /// followed by the message packets.
    /// </summary>
    internal class ActionPacket
    {
        public static readonly int BaseLength = 6;

        private readonly ProtocolVersion _protocolVersion;

        public ActionPacket(ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            MessagePackets = new List<MessagePacket>();
        }

        public List<MessagePacket> MessagePackets { get; private set; }

        public void SetMessagePacketList(List<MessagePacket> packets)
        {
            MessagePackets = packets;
        }

        public byte[] GetByteArray()
        {
            var body = new ByteBuffer();
            foreach (MessagePacket packet in MessagePackets)
            {
                packet.GetBytes(body);
            }

            var buffer = new ByteBuffer();
            buffer.WriteByte((int)_protocolVersion);
            buffer.WriteByte(MessagePackets.Count);
            buffer.WriteUInt16BigEndian(0);
            buffer.WriteUInt16BigEndian(BaseLength + body.Length);
            buffer.WriteByteArrayAsIs(body.ToByteArray());
            return buffer.ToByteArray();
        }

        public void UnmarshalByteBuffer(ByteBuffer buffer)
        {
            buffer.ReadByte();
            buffer.ReadByte();
            buffer.ReadUInt16BigEndian();
            if (buffer.ReadUInt16BigEndian() != buffer.Length)
            {
                throw new ParsingValuesException();
            }
            MessagePackets = new List<MessagePacket>(MessagePacketFactory.UnmarshalMessages(buffer));
        }
    }
}
