/*
 * Represents one typed value with a timestamp. It is serialized as a type byte, a 16-bit
 * big-endian data length, the data bytes and a signed 64-bit big-endian timestamp. It can be
 * parsed from a buffer, built from raw data, or built from a status code. The serialized form is
 * built by CreateByteArray, or lazily on the first GetBytes call, then cached in MessageBytes and
 * reused by later calls.
 */
using QuavaRel.ActionProtocol.Controller;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;




namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    public class ClientListOptResponseItem : IByteSupplier
    {
        public short TypeOfItem { get; private set; }

        public int Length { get; private set; }

        /// <summary>
        /// Fixed 11 bytes (1 type + 2 length + 8 timestamp) plus the data, so 2 data bytes give 13.
        /// Unlike DataSize, this does not depend on MessageBytes having been built.
        /// </summary>
        public int LengthOfRepresentation => 11 + Data.Length;

        public byte[] Data { get; private set; }

        public long Timestamp { get; private set; }

        public byte[] MessageBytes { get; private set; }

        /// <summary>
        /// Stays 0 until CreateByteArray has run, even when Data is set.
        /// </summary>
        public int DataSize => MessageBytes == null ? 0 : MessageBytes.Length;

        /// <summary>
        /// Decoded from TypeOfItem and Data through WP4000TypeSystem each time it is read.
        /// </summary>
        public string StringData => WP4000TypeSystem.GetStringValue(TypeOfItem, Data, 0, 0L, 0, 0);

        public ClientListOptResponseItem(ByteBuffer buffer)
        {
            TypeOfItem = buffer.ReadByte();
            Length = buffer.ReadUInt16BigEndian();
            Data = new byte[Length];
            Data = buffer.ReadBytes(Length);
            // A parsed timestamp is stored exactly as read, with no offset applied.
            Timestamp = buffer.ReadInt64BigEndian();
        }
        public ClientListOptResponseItem(short type, byte[] data, long timestamp)
        {
            TypeOfItem = type;
            // Length is taken from the array, so null data throws here.
            Length = data.Length;
            Data = data;
            // Subtracts the same constant that ClientListOptRequestPacket adds while parsing, so
            // those two steps cancel.
            Timestamp = timestamp - 315532800000L;
        }
        public ClientListOptResponseItem(int statuscode)
        {
            // Status-code items use type 2 and hold the code as two big-endian bytes. For example,
            // 300 becomes 0x01 0x2C with Length 2.
            TypeOfItem = 0x02;
            var temp = new ByteBuffer();
            temp.WriteUInt16BigEndian(statuscode);
            Data = temp.ToByteArray();
            Length = Data.Length;
            // Stamped with the current time in milliseconds minus the same offset the raw-data
            // constructor subtracts.
            Timestamp = TimeHelper.GetCurrentTimeMs() - 315532800000L;
        }


        public void CreateByteArray()
        {
            var buffer = new ByteBuffer();
            buffer.WriteByte((byte)TypeOfItem);
            buffer.WriteUInt16BigEndian(Length);
            buffer.WriteByteArrayAsIs(Data);
            buffer.WriteSInt64BigEndian(Timestamp);
            MessageBytes = buffer.ToByteArray();
        }

        public byte[] GetBytes()
        {
            // The bytes are built on first use only; after that the cached array is returned as
            // is.
            if (MessageBytes == null) CreateByteArray();

            return MessageBytes;
        }

        public void GetBytes(ByteBuffer buffer)
        {
            if (MessageBytes == null) CreateByteArray();
            
            buffer.WriteByteArrayAsIs(MessageBytes);
        }

        public override string ToString()
        {
            return string.Format("TypeOfItem: {0}, Length: {1}, Data: {2}, Timestamp: {3}, MessageBytes: {4}, DataSize: {5}, StringData: {6}", TypeOfItem, Length, Data, Timestamp, MessageBytes, DataSize, StringData);
        }
    }
}
