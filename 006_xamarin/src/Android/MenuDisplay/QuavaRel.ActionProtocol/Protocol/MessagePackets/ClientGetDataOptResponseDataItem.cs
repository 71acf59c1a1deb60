/*
 * Holds one entry of an optional-data response: a key item, an acknowledgement value, and a
 * following data item present only when that value is zero. Parsing reads the key, then a
 * big-endian 64-bit ack narrowed to int, then the data item. GetBytes writes only the key and the
 * ack.
 */
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;



namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientGetDataOptResponseDataItem : IByteSupplier

    {
        public ClientGetDataOptResponseDataItem(ClientListOptResponseItem key, int ack)
        {
            KeyItem = key;
            Ack = ack;
        }
        public ClientGetDataOptResponseDataItem(ByteBuffer buffer)
        {
            KeyItem = new ClientListOptResponseItem(buffer);
            Ack = (int)buffer.ReadInt64BigEndian();
            // A non-zero ack leaves DataItem null, and DataSize then counts nothing for it.
            if (Ack == 0)
            {
                DataItem = new ClientDataResponseGeneralItem(buffer);
            }
        }
        public ClientListOptResponseItem KeyItem { get; private set; }

        public int Ack { get; private set; }

        public ClientDataResponseGeneralItem DataItem { get; private set; }

        /// <summary>
        /// Counts 8 ack bytes, plus the key's DataSize, plus the data item when present. The key's
        /// DataSize is its cached serialized length, which stays 0 until that key has built its
        /// byte array.
        /// </summary>
        public int DataSize => 8 + this.KeyItem.DataSize + ((this.DataItem != null) ? this.DataItem.DataSize : 0);

        public void GetBytes(ByteBuffer buffer)
        {
            KeyItem.GetBytes(buffer);
            buffer.WriteUInt64BigEndian((ulong)(long)Ack);
        }
    }
}
