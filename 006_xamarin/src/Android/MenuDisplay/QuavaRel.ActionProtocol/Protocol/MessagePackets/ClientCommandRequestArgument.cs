using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    /// <summary>
    /// One argument of a command request: a NUL-terminated string.
    /// </summary>
    internal class ClientCommandRequestArgument : IByteSupplier
    {
        public ClientCommandRequestArgument(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }

        public int Length => System.Text.Encoding.UTF8.GetByteCount(Value) + 1;

        public void GetBytes(ByteBuffer buffer)
        {
            buffer.WriteStringUTF(Value);
        }

        public override string ToString() => Value;
    }
}
