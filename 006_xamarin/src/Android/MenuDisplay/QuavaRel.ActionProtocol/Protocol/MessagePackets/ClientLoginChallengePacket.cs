/*
 * Carries a fixed 16-byte value for the login challenge, sent and received as exactly 16 raw bytes
 * with no length prefix. The constructors that take the value reject any other length. ToString
 * prints the value as lowercase hex.
 */
using QuavaRel.ActionProtocol.Helpers;

using System;
using System.Collections.Generic;


namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientLoginChallengePacket : MessagePacket
    {

        public byte[] Md5Bytes { get; set; }

        public ClientLoginChallengePacket() : base(0, MessagePacketType.LoginChallenge) { }
        public ClientLoginChallengePacket(int id) : base(id, MessagePacketType.LoginChallenge) { }
        public ClientLoginChallengePacket(int id, byte[] md5) : base(id, MessagePacketType.LoginChallenge)
        {
            // A null array throws NullReferenceException here rather than the ArgumentException.
            if (md5.Length != 16)
                throw new ArgumentException("Incorrect HASP serial number");
            Md5Bytes = md5;
        }
        public ClientLoginChallengePacket(byte[] md5) : base(0, MessagePacketType.LoginChallenge)
        {
            if (md5.Length != 16)
                throw new ArgumentException("Incorrect HASP serial number");
            Md5Bytes = md5;
        }




        public override void UnmarshalSpecificMessage(ByteBuffer builder)
        {
            var list = new List<byte>();
            // Reads exactly 16 bytes whatever the remaining payload holds.
            for (int i = 0; i < 16; i++)
                list.Add(builder.ReadByte());
            Md5Bytes = list.ToArray();
        }
        protected override void GetSpecificMessageBytes(ByteBuffer builder)
        {
            // A packet built without a value must be filled by parsing before it can be
            // serialized.
            if (Md5Bytes == null)
                throw new NullReferenceException("Call UnmarshalSpecificMessage first");
            // Writes only the first 16 bytes. The public setter accepts any length, and a shorter
            // array throws IndexOutOfRangeException here.
            for (int i = 0; i < 16; i++)
                builder.WriteByte(Md5Bytes[i]);
        }

        protected override int GetMessageDataLength() => 16;

        public override string ToString()
        {
            string md5hex = string.Empty;
            foreach (byte oneByte in this.Md5Bytes)
            {
                // Each byte becomes two lowercase hex digits, so 0x0A becomes "0a". A null
                // Md5Bytes makes this loop throw.
                md5hex += oneByte.ToString("x2");
            }
            return string.Format("{0}, MD5: {1}", base.ToString(), md5hex);
        }
    }

}
