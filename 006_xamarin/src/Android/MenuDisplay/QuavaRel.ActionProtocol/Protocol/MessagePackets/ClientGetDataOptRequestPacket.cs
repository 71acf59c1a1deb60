/*
 * Carries a namespace plus a list of key items for a data request, in both directions. On the wire
 * it is a UTF string, one count byte, then each item's serialized bytes in list order.
 * UnmarshalSpecificMessage reads that layout and appends to RequestItems. Items come from
 * AddRequestItem, from the list constructor, or from parsing.
 */
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;

using System;
using System.Collections.Generic;
using System.Text;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientGetDataOptRequestPacket : MessagePacket
    {

        public ClientGetDataOptRequestPacket(int id) : base(id, MessagePacketType.OptDataRequest) => RequestItems = new List<ClientListOptResponseItem>();

        /// <summary>
        /// A limit exposed to callers; neither AddRequestItem nor serialization consults it.
        /// </summary>
        public static readonly int MaxItemsCount = 30;
        public List<ClientListOptResponseItem> RequestItems { get; private set; }

        public void AddRequestItem(ClientListOptResponseItem requestItem) => RequestItems.Add(requestItem);

        public string Namespace { get; set; }

        public override void UnmarshalSpecificMessage(ByteBuffer buffer)
        {
            Namespace = buffer.ReadStringUTF();
            // The count is a single byte, so at most 255 items are read.
            int itemCount = buffer.ReadByte();
            for (int i = 0; i < itemCount; i++)
            {
                var item = new ClientListOptResponseItem(buffer);
                // Parsing appends rather than replaces, so a packet that already holds items keeps
                // them ahead of the parsed ones.
                RequestItems.Add(item);
            }
        }
        protected override void GetSpecificMessageBytes(ByteBuffer buffer)
        {
            buffer.WriteStringUTF(Namespace);
            buffer.WriteByte((byte)RequestItems.Count);
            foreach (ClientListOptResponseItem item in RequestItems)
            {
                item.GetBytes(buffer);
            }
        }

        /// <summary>
        /// Sums each item's Length, which is the size of its Data only and excludes the type,
        /// length and timestamp bytes around it.
        /// </summary>
        private int GetItemsTotalSize()
        {
            int size = 0;
            foreach (var item in RequestItems)
                size += item.Length;

            return size;
        }

        /// <summary>
        /// Adds the namespace characters, two single bytes and the item data sizes. For example,
        /// "NS" with two items of 4 data bytes each gives 2 + 1 + 1 + 8 = 12.
        /// </summary>
        protected override int GetMessageDataLength()
        {
            /*
             * String Namespace
             * byte itemcount;
             * ItemOptResponseItem items[]*/
            return Namespace.Length + 1 + 1 + GetItemsTotalSize();
        }

        /// <summary>
        /// Stores the caller's list reference, so later AddRequestItem calls change that same list.
        /// </summary>
        public ClientGetDataOptRequestPacket(int id, MessagePacketType type, List<ClientListOptResponseItem> requestItems, string ns) : base(id, type)
        {
            RequestItems = requestItems;
            Namespace = ns;
        }

        public override string ToString() => string.Format("{0}, RequestItems: {1}, Namespace: {2}", base.ToString(), RequestItems.ToArray().ToStringArray(), Namespace);
    }
}
