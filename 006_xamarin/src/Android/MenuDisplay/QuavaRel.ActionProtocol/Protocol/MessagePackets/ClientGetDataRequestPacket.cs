/*
 * Requests the data of one namespace. The payload is the namespace as a UTF string followed by two
 * fixed bytes, 0x01 then 0x00. Parsing reads the string and discards the two bytes, and the
 * declared length is three plus the namespace characters.
 */
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;
using QuavaRel.ActionProtocol.BL.ResultItems;


namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientGetDataRequestPacket : MessagePacket
    {
        private readonly int BaseLength = 3;

        public ClientGetDataRequestPacket(int id) : base(id, MessagePacketType.GetDataRequest){}


        public ClientGetDataRequestPacket(int id, string ns) : base(id, MessagePacketType.GetDataRequest) 
        {
            if (Namespace == null) Namespace = "";
            Namespace = ns;
        }
        public string Namespace { get; private set; }


        public override void UnmarshalSpecificMessage(ByteBuffer builder)
        {

            Namespace = builder.ReadStringUTF();

            // The two trailing bytes must be consumed so the buffer ends up positioned past this
            // payload.
            builder.ReadByte();
            builder.ReadByte();
        }

        protected override void GetSpecificMessageBytes(ByteBuffer builder)
        {
            builder.WriteStringUTF(Namespace);
            builder.WriteByte(0x01);
            builder.WriteByte(0x00);
        }

        protected override int GetMessageDataLength()
        {
            int length;
            // For example, namespace "TEMP" gives 3 + 4 = 7.
            length = BaseLength + Namespace.Length;
            return length;
        }

        /// <summary>
        /// Lets the caller choose the packet type while keeping this same layout.
        /// </summary>
        public ClientGetDataRequestPacket(int id, MessagePacketType type, string ns) : base(id, type) => Namespace = ns;
    }
}
