/*
 * Builds an outgoing command-request payload from a destination string and a queue of arguments
 * added through AddCommandArgument. The payload is the destination as a UTF string, one count
 * byte, each argument's bytes, then one byte holding the measured serialized size of all
 * arguments. AddCommandArgument also keeps a running total of declared argument lengths, which
 * GetMessageDataLength reports. Only the sending direction exists; unmarshaling throws.
 */
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;

using System.Collections.Generic;
using System.Text;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    internal class ClientCommandRequestPacket : MessagePacket
    {
        private int _argumentsLength;
        private List<ClientCommandRequestArgument> _arguments;
        /// <summary>
        /// Fixed bytes counted on top of the destination and the arguments. For example,
        /// destination "AB" with arguments declaring 10 bytes gives 2 + 10 + 2 = 14.
        /// </summary>
        private readonly int BaseLength = 2;

        public ClientCommandRequestPacket(int id) : base(id, MessagePacketType.CommandRequest)
        {
            _arguments = new List<ClientCommandRequestArgument>();
        }

        public void AddCommandArgument(ClientCommandRequestArgument arg)
        {
            _arguments.Add(arg);
            // This running sum feeds GetMessageDataLength. Arguments are never removed, so it only
            // grows.
            _argumentsLength += arg.Length;
        }

        public override void UnmarshalSpecificMessage(ByteBuffer builder)
        {
            throw new System.NotImplementedException("There is no unmarshaling for this type of objects");
        }

        protected override void GetSpecificMessageBytes(ByteBuffer builder)
        {
            builder.WriteStringUTF(DestinationObject);
            // The count is cast to byte, so more than 255 arguments wraps to the low 8 bits.
            builder.WriteByte((byte)_arguments.Count);
            int l = 0;
            foreach (ClientCommandRequestArgument arg in _arguments)
            {
                // Each argument is written twice: once into the real output and once into a
                // scratch buffer whose length is added to l. This makes l the actual serialized
                // size rather than the sum of the declared Length values.
                ByteBuffer buffer = new ByteBuffer();
                arg.GetBytes(builder);
                arg.GetBytes(buffer);
                l += buffer.Length;
            }
            // The measured total is cast to byte, so totals above 255 keep only their low 8 bits.
            builder.WriteByte((byte)l);
        }

        protected override int GetMessageDataLength()
        {
            return BaseLength + _argumentsLength + DestinationObject.Length;
        }

        public string DestinationObject { get; private set; }

        public override string ToString()
        {
            StringBuilder args = new StringBuilder();
            foreach (ClientCommandRequestArgument arg in _arguments)
            {
                args.Append(arg.ToString());
            }

            return string.Format("{0}, BaseLength: {1}, ArgumentsLength: {2}, Arguments: {3}, DestinationObject: {4}", base.ToString(), BaseLength, _argumentsLength, args, DestinationObject);
        }
    }
}
