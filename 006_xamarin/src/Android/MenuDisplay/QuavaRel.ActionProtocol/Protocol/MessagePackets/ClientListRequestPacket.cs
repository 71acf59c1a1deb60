/*
 * Requests a list for one namespace. The whole payload is that namespace as a UTF string, read and
 * written in the same way.
 */
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;


namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientListRequestPacket:MessagePacket
    {
        public ClientListRequestPacket(int id) : base(id, MessagePacketType.ListRequest) { }

        /// <summary>
        /// Chains to the id constructor so the packet type is set in one place.
        /// </summary>
        public ClientListRequestPacket(int id, string namaspace) : this(id) => Namespace = namaspace;

        public string Namespace { get; private set; }

        public override void UnmarshalSpecificMessage(ByteBuffer buffer)
        {
            Namespace = buffer.ReadStringUTF();
        }
        protected override void GetSpecificMessageBytes(ByteBuffer buffer)
        {
            buffer.WriteStringUTF(Namespace);
        }
        protected override int GetMessageDataLength()
        {
            // Namespace characters plus one byte, so "ROOT" gives 5. A null namespace throws here.
            var returnd = Namespace.Length + 1;
            return returnd;
        }

        public override string ToString()
        {
            return string.Format("{0}, Namespace: {1}", base.ToString(), Namespace);
        }
    }

}
