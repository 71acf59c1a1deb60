/*
 * Parses a list of strings: a big-endian 16-bit count, then that many UTF strings. Serializing
 * writes ListLength as the count and then each entry of Data. The declared length is a two-byte
 * base plus each string's characters plus one.
 */
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientListResponsePacket : MessagePacket, IResult
    {
        public static readonly int BasePacketLength = 2;

     

        public ClientListResponsePacket(int id) : base(id, MessagePacketType.ListResponse) { }

        public int ListLength { get; private set; }
        public string[] Data { get; private set; }

        public override void UnmarshalSpecificMessage(ByteBuffer buffer)
        {
            // Read as a signed 16-bit value. A count with its top bit set gives a negative
            // ListLength, and the array allocation below then throws.
            ListLength = buffer.ReadInt16BigEndian();

            Data = new string[ListLength];
            for (int i = 0; i < ListLength; i++)
                Data[i] = buffer.ReadStringUTF();
        }

        protected override void GetSpecificMessageBytes(ByteBuffer buffer)
        {
            buffer.WriteUInt16BigEndian(ListLength);
            for (int i = 0; i < Data.Length; i++)
            {
                buffer.WriteStringUTF(Data[i]);
            }
        }

        protected override int GetMessageDataLength() => BasePacketLength + GetDataLength();


        private int GetDataLength()
        {
            var returnd = 0;
            // Before parsing, Data is null and counts as zero strings.
            if (Data != null)
            {
                for (int i = 0; i < Data.Length; i++)
                {
                    // For example, {"A","BC"} gives (1+1) + (2+1) = 5, so the packet length is 2 +
                    // 5 = 7.
                    returnd += Data[i].Length + 1;
                }
            }
            return returnd;
        }


        public override string ToString() => string.Format("{0}, ListLength: {1}, Data: {2}", base.ToString(), ListLength, Data.ToStringArray());
    }

}
