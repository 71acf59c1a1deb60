/*
 * Parses a response that lists data items under a namespace: a UTF string, one count byte, then
 * that many ClientGetDataOptResponseDataItem records read in order. Serializing writes the same
 * header and each item's key and ack. The declared length sums a two-byte base, the namespace
 * characters and each item's DataSize.
 */
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;


namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientGetDataOptResponsePacket : MessagePacket
    {
        private static readonly int BasePacketLength = 2;



        public string Namesapace { get; private set; }

        /// <summary>
        /// The count as read from the wire; serialization uses the array length instead.
        /// </summary>
        private short listLength;

        private ClientGetDataOptResponseDataItem[] responseItemList;

        public ClientGetDataOptResponsePacket(int id) : base(id, MessagePacketType.OptDataResponse) { }

        public override void UnmarshalSpecificMessage(ByteBuffer buffer)
        {
            Namesapace = buffer.ReadStringUTF();
            listLength = buffer.ReadByte();
            // The array is sized from a single byte, so it holds 0 to 255 entries. With 0 the loop
            // is skipped and the array is empty.
            responseItemList = new ClientGetDataOptResponseDataItem[listLength];
            for (int i = 0; i < listLength; i++)
            {
                responseItemList[i] = new ClientGetDataOptResponseDataItem(buffer);
            }

        }

        protected override void GetSpecificMessageBytes(ByteBuffer buffer)
        {
            buffer.WriteStringUTF(Namesapace);
            // The count written here comes from the array itself, so it always matches the number
            // of items written after it.
            buffer.WriteByte((byte)responseItemList.Length);
            for (int i = 0; i < responseItemList.Length; i++)
            {
                responseItemList[i].GetBytes(buffer);
            }

        }

        protected override int GetMessageDataLength()
        {
            // For example, namespace "ABC" with one item of DataSize 20 gives 2 + 3 + 20 = 25.
            int returnd = BasePacketLength + Namesapace.Length;

            if (responseItemList != null)
            {
                for (int i = 0; i < responseItemList.Length; i++)
                {
                    returnd = returnd + responseItemList[i].DataSize;
                }
            }

            return returnd;
        }

    }

}
