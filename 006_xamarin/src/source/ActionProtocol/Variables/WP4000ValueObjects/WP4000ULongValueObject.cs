/*
 * Carries TypeU64 values in a ulong so the full unsigned 64-bit range survives, reading and
 * writing eight big-endian bytes through ByteBuffer. Any other type code given to the constructor
 * makes both Unmarshal and GetBytes throw WP4000TypeException.
 */
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using System.Globalization;

namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class WP4000ULongValueObject : IVariableObjectValueGeneric<ulong>, IVariableObjectValue
    {
        public WP4000ULongValueObject(WP4000Type wp4000Type)
        {
            TypeOfValue = wp4000Type;
            DotNetRepresentationType = DotNetType.ULong;
        }
        public void Unmarshal(byte[] bytes)
        {
            try
            {
                ByteBuffer buf = new ByteBuffer(bytes);
                // The unsigned read keeps values above long.MaxValue intact, so eight FF bytes
                // give 18446744073709551615. Extra or missing bytes are left to ByteBuffer.
                switch (TypeOfValue)
                {
                    case WP4000Type.TypeU64:
                        {
                            Value = buf.ReadUInt64BigEndian();
                            break;
                        }
                    default:
                        {
                            throw new WP4000TypeException();
                        }
                }
            }
            catch (ParsingValuesException)
            {
                // Buffer parse errors are rethrown as WP4000TypeException, matching the type
                // thrown by the default branch above.
                throw new WP4000TypeException();
            }
        }

        public DotNetType DotNetRepresentationType { get; private set; }

        public string StringRepresentation
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
        }

        public WP4000Type TypeOfValue { get; private set; }

        /// <summary>
        /// Widening this value to double in GetDoubleValue loses low digits above 2^53.
        /// </summary>
        public ulong Value
        {
            get;
            private set;
        }

        public byte[] GetBytes(ulong userValue)
        {
            ByteBuffer buffer = new ByteBuffer();
            switch (TypeOfValue)
            {
                case WP4000Type.TypeU64:
                    {
                        // Writes the value big-endian, the same order Unmarshal reads, so any
                        // ulong round-trips unchanged.
                        buffer.WriteUInt64BigEndian(userValue);
                        return buffer.ToByteArray();
                    }
                default:
                    {
                        throw new WP4000TypeException();
                    }
            }
        }
    }
}
