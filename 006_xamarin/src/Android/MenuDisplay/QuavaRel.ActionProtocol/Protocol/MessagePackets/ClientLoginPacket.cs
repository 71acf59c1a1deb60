/*
 * Carries a login request: a name, a 16-bit manufacturer number and a 32-bit serial number. The
 * name and the manufacturer (as decimal text) are written as UTF strings, then the serial number
 * as four big-endian bytes. Parsing reverses this, turning the manufacturer text back into a
 * number with UInt16.Parse.
 */
using QuavaRel.ActionProtocol.Helpers;

using System;


namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientLoginPacket : MessagePacket
    {
       
        public string Name { get; private set; }

        public ushort Manufacturer { get; set; }

        public uint HaspSerialNumber { get; set; }

        public ClientLoginPacket() : base(0, MessagePacketType.LoginRequest) { }
        public ClientLoginPacket(int id) : base(id, MessagePacketType.LoginRequest) { }
        public ClientLoginPacket(int id, string s, ushort manufacturer, uint haspSerialNumber) : base(id, MessagePacketType.LoginRequest)
        {
            Name = s;
            Manufacturer = manufacturer;
            HaspSerialNumber = haspSerialNumber;
        }
        public ClientLoginPacket(string s, ushort manufacturer, uint haspSerialNumber) : base(0, MessagePacketType.LoginRequest)
        {
            Name = s;
            Manufacturer = manufacturer;
            HaspSerialNumber = haspSerialNumber;
        }

        public override void UnmarshalSpecificMessage(ByteBuffer builder)
        {
            Name = builder.ReadStringUTF();
            // UInt16.Parse throws FormatException or OverflowException unless the text is a number
            // from 0 to 65535.
            Manufacturer = UInt16.Parse(builder.ReadStringUTF());
            HaspSerialNumber = (UInt32)builder.ReadUInt32BigEndian();
        }
        protected override void GetSpecificMessageBytes(ByteBuffer builder)
        {
            // Name is null only for the parameterless and id-only constructors before parsing.
            if (Name == null)
                throw new NullReferenceException("Call UnmarshalSpecificMessage first");

            builder.WriteStringUTF(Name);
            builder.WriteStringUTF(Manufacturer.ToString());
            builder.WriteUInt32BigEndian(HaspSerialNumber);
        }

        /// <summary>
        /// For example, name "op" and manufacturer 1234 give 2 + 1 + 4 + 1 + 4 = 12.
        /// </summary>
        protected override int GetMessageDataLength() => Name.Length + 1 + Manufacturer.ToString().Length + 1 + 4;

        public override string ToString() => string.Format("{0}, Name: {1}, Manufacturer: {2}, HASP: {3}", base.ToString(), Name, Manufacturer, HaspSerialNumber);
    }

}
