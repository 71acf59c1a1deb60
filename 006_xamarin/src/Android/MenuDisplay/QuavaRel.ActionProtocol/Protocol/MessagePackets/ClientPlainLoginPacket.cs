/*
 * Carries a name-and-password login. Both values are UTF strings, in that order, read and written
 * in the same way.
 */
using QuavaRel.ActionProtocol.Helpers;

using System;


namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientPlainLoginPacket : MessagePacket
    {

        public string Name { get; private set; }

        public string Password { get; private set; }

        public ClientPlainLoginPacket() : base(0, MessagePacketType.PlainLoginRequest) { }
        public ClientPlainLoginPacket(int id) : base(id, MessagePacketType.PlainLoginRequest) { }
        public ClientPlainLoginPacket(int id, string s, string pas) : base(id, MessagePacketType.PlainLoginRequest)
        {
            Name = s;
            Password = pas;
        }
        public ClientPlainLoginPacket(string s, string pas) : base(0, MessagePacketType.PlainLoginRequest)
        {
            Name = s;
            Password = pas;
        }

        public override void UnmarshalSpecificMessage(ByteBuffer builder)
        {
            Name = builder.ReadStringUTF();
            Password = builder.ReadStringUTF();
        }
        protected override void GetSpecificMessageBytes(ByteBuffer builder)
        {
            // Only Name is checked before writing.
            if (Name == null)
                throw new NullReferenceException("Call UnmarshalSpecificMessage first");

            builder.WriteStringUTF(Name);
            builder.WriteStringUTF(Password);
        }

        /// <summary>
        /// For example, "op" and "pw12" give 2 + 1 + 4 + 1 = 8.
        /// </summary>
        protected override int GetMessageDataLength() => Name.Length + 1 + Password.Length + 1;

        /// <summary>
        /// The password is shown as four asterisks whatever its length, so ToString output never
        /// contains it.
        /// </summary>
        public override string ToString() => string.Format("{0}, Name: {1}, Password: {2}", base.ToString(), Name, "****");
    }

}
