/*
 * Carries the answer to an optional-list request: namespace, request name, one count byte, and
 * that many ClientListOptResponseItem records. Parsing reads these in that order. Serializing
 * writes them back using each item's cached bytes. The packet also implements IResult.
 */
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.BL.ResultItems;


namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    public class ClientListOptResponsePacket : MessagePacket, IResult
    {
        public static readonly int BasePacketLength = 3;
        public string Namespace { get; private set; }
        public string RequestName { get; private set; }
        public ClientListOptResponseItem[] ResponseItems { get; private set; }

        public ClientListOptResponsePacket(int id) : base(id, MessagePacketType.OptListResponse) { }
        public override void UnmarshalSpecificMessage(ByteBuffer buffer)
        {
            Namespace = buffer.ReadStringUTF();
            RequestName = buffer.ReadStringUTF();
            // A single byte, so 0 to 255 items.
            int length = buffer.ReadByte();
            ResponseItems = new ClientListOptResponseItem[length];
            for (int i = 0; i < length; i++)
            {
                ResponseItems[i] = new ClientListOptResponseItem(buffer);
            }
        }

        protected override void GetSpecificMessageBytes(ByteBuffer buffer) 
        {
            buffer.WriteStringUTF(Namespace);
            buffer.WriteStringUTF(RequestName);
            buffer.WriteByte((byte)this.ResponseItems.Length);
            // The loop bound uses the same byte cast as the count written above. With more than
            // 255 items, only the first (count mod 256) items are written, so the count and the
            // items stay consistent.
            for (int i = 0; i < (byte)this.ResponseItems.Length; i++)
            {
                this.ResponseItems[i].GetBytes(buffer);
            }
        }

        protected override int GetMessageDataLength()
        {
            // Counts each item's data size only. For example, "NS", "R" and two items of 4 data
            // bytes give 3 + 2 + 1 + 8 = 14.
            int returnd = ClientListOptResponsePacket.BasePacketLength + this.Namespace.Length + this.RequestName.Length;
            for (int i = 0; i < this.ResponseItems.Length; i++)
            {
                returnd = returnd + this.ResponseItems[i].Length;
            }
            return returnd;
        }
        public override string ToString() => string.Format("{0}, Namespace: {1}, RequestName: {2}, ResponseItems: {3}", base.ToString(), this.Namespace, this.RequestName, this.ResponseItems.ToStringArray());
    }
}
