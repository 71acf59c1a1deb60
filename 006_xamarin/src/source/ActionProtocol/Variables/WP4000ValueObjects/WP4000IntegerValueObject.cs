/*
 * Carries TypeU16 and TypeS32 values in a .NET int, reading and writing them big-endian through
 * ByteBuffer. U16 needs an int because its top value, 65535, exceeds short. Parse errors and types
 * without a case both end as WP4000TypeException.
 */
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using System.Globalization;

namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class WP4000IntegerValueObject: IVariableObjectValueGeneric<int>, IVariableObjectValue
    {
        public WP4000IntegerValueObject(WP4000Type type)
        {
            TypeOfValue = type;
            DotNetRepresentationType = DotNetType.Int;
        }

        public void Unmarshal(byte[] bytes)
        {
            try
            {
                ByteBuffer buf = new ByteBuffer(bytes);
                // The width follows the type. TypeS32 and TypeEncryptedString read four bytes as
                // signed, while TypeU16 reads two bytes as unsigned, so FF FF gives 65535 rather
                // than -1.
                switch (TypeOfValue)
                {
                    case WP4000Type.TypeS32:
                    case WP4000Type.TypeEncryptedString:
                        {
                            Value = buf.ReadInt32BigEndian();
                        } break;
                    case WP4000Type.TypeU16:
                        {
                            Value = buf.ReadUInt16BigEndian();
                        } break;
                    default:
                        {
                            // This throw sits inside the try but is not a ParsingValuesException,
                            // so it passes through the catch unchanged.
                            throw new WP4000TypeException();
                        }
                }
            }
            catch (ParsingValuesException)
            {
                // Buffer parse errors are rethrown as WP4000TypeException, the same type as the
                // unsupported-type branch.
                throw new WP4000TypeException();
            }

        }

        public DotNetType DotNetRepresentationType { get; private set; }

        public string StringRepresentation
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
        }

        public WP4000Type TypeOfValue { get; private set; }

        public int Value{
            get;
            private set;
        }

        /// <summary>
        /// Encoding mirrors Unmarshal so a value round-trips. For example, 300 as TypeU16 gives two
        /// bytes, high byte first, and reads back as 300.
        /// </summary>
        public byte[] GetBytes(int userValue)
        {
            ByteBuffer buf = new ByteBuffer();
            switch (TypeOfValue)
            {
                case WP4000Type.TypeS32:
                case WP4000Type.TypeEncryptedString:
                    {
                        buf.WriteSInt32BigEndian(userValue);
                        return buf.ToByteArray();
                    }
                case WP4000Type.TypeU16:
                    {
                        buf.WriteUInt16BigEndian(userValue);
                        return buf.ToByteArray();
                    }
                default:
                    {
                        throw new WP4000TypeException();
                    }
            }
        }
    }
}
