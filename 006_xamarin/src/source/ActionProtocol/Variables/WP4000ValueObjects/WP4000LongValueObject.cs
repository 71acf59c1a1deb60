/*
 * Carries TypeS64, TypeTIME and TypeU32 values in a .NET long, converting to and from big-endian
 * bytes through ByteBuffer. WP4000TimeValueObject reuses this class unchanged for time values.
 * ParseNumericValue routes U32 and S64 here and sends U64 to WP4000ULongValueObject instead.
 */
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using System.Globalization;

namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class WP4000LongValueObject : IVariableObjectValueGeneric<long>, IVariableObjectValue
    {
        public WP4000LongValueObject(WP4000Type wp4000Type)
        {
            TypeOfValue = wp4000Type;
            DotNetRepresentationType = DotNetType.Long;
        }
        public void Unmarshal(byte[] bytes)
        {
            try
            {
                ByteBuffer buf = new ByteBuffer(bytes);
                // TypeS64 and TypeTIME read eight bytes as signed. TypeU32 reads four unsigned
                // bytes, which fit in a long, so FF FF FF FF gives 4294967295 instead of -1.
                switch (TypeOfValue)
                {
                    case WP4000Type.TypeS64:
                    case WP4000Type.TypeTIME:
                        {
                            Value = buf.ReadInt64BigEndian();
                            break;
                        }
                    case WP4000Type.TypeU32:
                        {
                            Value = buf.ReadUInt32BigEndian();
                        } break;
                    case WP4000Type.TypeU64:
                        {
                            Value = (long)buf.ReadInt64BigEndian();
                        } break;
                    default:
                        {
                            throw new WP4000TypeException();
                        }
                }
            }
            catch (ParsingValuesException)
            {
                // Buffer parse errors become WP4000TypeException, the same type thrown by the
                // default branch.
                throw new WP4000TypeException();
            }

        }

        public DotNetType DotNetRepresentationType { get; private set; }

        public string StringRepresentation
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
        }

        public WP4000Type TypeOfValue { get; private set; }

        public long Value
        {
            get;
            private set;
        }

        public byte[] GetBytes(long userValue)
        {
            // Encoding mirrors the read widths: 8 bytes for S64 and TIME, and 4 bytes for U32.
            ByteBuffer buffer = new ByteBuffer();
            switch (TypeOfValue)
            {
                case WP4000Type.TypeS64:
                case WP4000Type.TypeTIME:
                    {
                        buffer.WriteSInt64BigEndian(userValue);
                        return buffer.ToByteArray();
                    }
                case WP4000Type.TypeU32:
                    {
                        buffer.WriteUInt32BigEndian(userValue);
                        return buffer.ToByteArray();
                    }
                case WP4000Type.TypeU64:
                    {
                        // The cast reinterprets a negative long as a large unsigned value, e.g. -1
                        // becomes 18446744073709551615.
                        buffer.WriteUInt64BigEndian((ulong)userValue);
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
