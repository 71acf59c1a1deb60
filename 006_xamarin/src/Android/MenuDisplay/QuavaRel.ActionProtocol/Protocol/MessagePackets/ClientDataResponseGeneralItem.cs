/*
 * Wraps a status-code data item behind a three-byte header: a type byte and a big-endian 16-bit
 * length. One constructor builds the wrapper from an existing item with type 2. The other reads
 * the header and then the item from a buffer, and throws when the header length disagrees with the
 * item's own size. GetBytes writes the same layout back.
 */
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;

using System;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientDataResponseGeneralItem : IByteSupplier
    {
        public ClientDataResponseGeneralItem(ClientStatusCodeResponseDataItem dataItem)
        {

            DataItem = dataItem;
            ObjectType = 2;
            Length = dataItem.DataSize;
        }
        public ClientDataResponseGeneralItem(ByteBuffer buffer)
        {
            ObjectType = buffer.ReadByte();
            Length = buffer.ReadUInt16BigEndian();
            DataItem = new ClientStatusCodeResponseDataItem(buffer);
            if (Length != DataItem.DataSize)
                throw new Exception();
        }

        public ClientStatusCodeResponseDataItem DataItem { get; private set; }

        public int ObjectType { get; private set; }

        public int Length { get; private set; }

        /// <summary>
        /// Total bytes on the wire: 1 type byte plus 2 length bytes plus the item. For example, a
        /// 4-byte item gives 7.
        /// </summary>
        public int DataSize => 3 + this.DataItem.DataSize;


        public void GetBytes(ByteBuffer buffer)
        {
         
            buffer.WriteByte((byte)ObjectType);
            buffer.WriteUInt16BigEndian(Length);
            DataItem.getBytes(buffer);
        }
        public override string ToString()
        {
            return string.Format("DataItem: {0}, ObjectType: {1}, Length: {2}, DataSize: {3}", DataItem, ObjectType, Length, DataSize);
        }

    }

}
