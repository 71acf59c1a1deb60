using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    /// <summary>
    /// Status code item of a data response: s32 code.
    /// </summary>
    internal class ClientStatusCodeResponseDataItem
    {
        public ClientStatusCodeResponseDataItem(ByteBuffer buffer)
        {
            StatusCode = buffer.ReadInt32BigEndian();
        }

        public int StatusCode { get; private set; }

        public int DataSize => 4;

        public void getBytes(ByteBuffer buffer)
        {
            buffer.WriteSInt32BigEndian(StatusCode);
        }

        public override string ToString() => string.Format("StatusCode: {0}", StatusCode);
    }
}
