using QuavaRel.ActionProtocol.Helpers;

using System;


namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientChallengeResponsePacket : MessagePacket
    {

        public byte[] Md5Bytes { get; private set; }

        public ClientChallengeResponsePacket(int id) : base(id, MessagePacketType.ChallengeResponse) { }
        public ClientChallengeResponsePacket(byte[] md5) : base(0, MessagePacketType.ChallengeResponse)
        {
            if (md5.Length != 16)
                throw new ArgumentException("Incorrect MD5 length");
            Md5Bytes = md5;
        }

        public override void UnmarshalSpecificMessage(ByteBuffer builder)
        {
            Md5Bytes = builder.ReadBytes(16);
        }
        protected override void GetSpecificMessageBytes(ByteBuffer builder)
        {
            if (Md5Bytes == null)
                throw new NullReferenceException("Call UnmarshalSpecificMessage first");
            builder.WriteByteArrayAsIs(Md5Bytes);
        }

        protected override int GetMessageDataLength() => 16;
    }

}
