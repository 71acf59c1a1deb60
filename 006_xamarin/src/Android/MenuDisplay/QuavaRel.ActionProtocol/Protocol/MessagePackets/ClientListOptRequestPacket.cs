/*
 * Requests an optional list by namespace and request name, in either a primary or a secondary
 * form. Both forms write two UTF strings and a form byte, and the secondary form also carries a
 * response item after them. SetResponseForSecondaryPacket switches to the secondary form when
 * given a non-null item. Parsing rebuilds that item from the trailing type, length, data and
 * timestamp fields.
 */
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;




namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientListOptRequestPacket : MessagePacket
    {
        /// <summary>
        /// The enum values are the exact numbers written as the form byte.
        /// </summary>
        public enum PacketType
        {
            TypePrimaryPacket = 0,
            TypeSecondaryPacket = 1
        }


        public ClientListOptResponseItem _lastResponseItem { get; private set; }
        public string Namespace { get; private set; }
        public string RequestName { get; private set; }
        public ClientListOptRequestPacket.PacketType TypeOfPacket { get; private set; }

        /// <summary>
        /// Same numbers as the PacketType members, exposed as plain ints.
        /// </summary>
        public static readonly int TypePrimaryPacket = 0;
        public static readonly int TypeSecondaryPacket = 1;

        /// <summary>
        /// A new packet starts in the primary form.
        /// </summary>
        public ClientListOptRequestPacket(int id) : base(id, MessagePacketType.OptListRequest) => TypeOfPacket = PacketType.TypePrimaryPacket;


        public ClientListOptRequestPacket(int id, string namespace1, string filter) : this(id)
        {
            Namespace = namespace1;
            RequestName = filter;
        }

        public override void UnmarshalSpecificMessage(ByteBuffer buffer)
        {
            Namespace = buffer.ReadStringUTF();
            RequestName = buffer.ReadStringUTF();
            // Any byte other than 1 is still cast to PacketType and skips the trailing item.
            TypeOfPacket = (PacketType)buffer.ReadByte();
            if (TypeOfPacket == PacketType.TypeSecondaryPacket)
            {
                // The secondary tail uses the item layout: a type byte, a 16-bit big-endian
                // length, the data, then a 64-bit big-endian timestamp.
                short typeofsecondarypacket = buffer.ReadByte();
                int lengthoffield = buffer.ReadUInt16BigEndian();
                byte[] data = buffer.ReadBytes(lengthoffield);
                // The constant added here is subtracted again by the item constructor, so the
                // item's Timestamp equals the raw value read. For a raw value r, the constructor
                // receives r + C and stores (r + C) - C = r.
                long timestamp = buffer.ReadInt64BigEndian() + 315532800000L;
                _lastResponseItem = new ClientListOptResponseItem(typeofsecondarypacket, data, timestamp);
            }

        }

        public void SetResponseForSecondaryPacket(ClientListOptResponseItem responseItem)
        {
            _lastResponseItem = responseItem;
            // Passing null clears the item but leaves the form unchanged. An earlier secondary
            // form therefore stays secondary and is written without an item.
            if (_lastResponseItem != null) TypeOfPacket = PacketType.TypeSecondaryPacket;
        }

        protected override void GetSpecificMessageBytes(ByteBuffer buffer)
        {
            buffer.WriteStringUTF(Namespace);
            buffer.WriteStringUTF(RequestName);
            buffer.WriteByte((byte)TypeOfPacket);
            if (TypeOfPacket == PacketType.TypeSecondaryPacket && _lastResponseItem != null)
            {
                _lastResponseItem.GetBytes(buffer);
            }


        }

        protected override int GetMessageDataLength()
        {

            // Counts the namespace and name characters plus 3 fixed bytes. For example, "NS" and
            // "F1" in the primary form give 2 + 2 + 3 = 7. A secondary item with 4 data bytes adds
            // 11 + 4 = 15, for 22.
            int returnd = Namespace.Length + RequestName.Length + 1 + 2;
            if (TypeOfPacket == PacketType.TypeSecondaryPacket && _lastResponseItem != null)
                returnd += _lastResponseItem.LengthOfRepresentation;
            return returnd;

        }
    }
}
