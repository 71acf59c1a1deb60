/*
 * Carries TypeS8 and TypeS16 values in a short. S8 is converted by hand in two's complement
 * without ByteBuffer, while S16 goes through ByteBuffer big-endian. Any other type code throws
 * WP4000TypeException from both GetBytes and Unmarshal.
 */
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using System.Globalization;

namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class WP4000ShortValueObject : IVariableObjectValueGeneric<short>, IVariableObjectValue
    {
        public WP4000ShortValueObject(WP4000Type wp4000Type)
        {
            TypeOfValue = wp4000Type;
            DotNetRepresentationType = DotNetType.Short;
        }
        public short Value { get; private set; }

        public byte[] GetBytes(short userValue)
        {
            switch (TypeOfValue)
            {
                case WP4000Type.TypeS8:
                    {
                        // Negative values wrap into the upper byte range by adding 256, so -5
                        // becomes 251. The byte cast keeps only the low 8 bits, so 200 is sent as
                        // 200 and reads back as -56.
                        if (userValue >= 0)
                            return new byte[] { (byte)userValue };
                        else
                            return new byte[] { (byte)(256 + userValue) };
                    }
                case WP4000Type.TypeS16:
                    {
                        ByteBuffer buf = new ByteBuffer();
                        buf.WriteSInt16BigEndian(userValue);
                        return buf.ToByteArray();
                    }
                default:
                    throw new WP4000TypeException();
            }
        }

        public void Unmarshal(byte[] bytes)
        {
            try
            {
                switch (TypeOfValue)
                {
                    case WP4000Type.TypeS8:
                        {
                            // Bytes 128 to 255 are negative in two's complement: 251 decodes to
                            // -5, while 127 stays 127. An empty array throws
                            // IndexOutOfRangeException, which the catch below does not handle.
                            if (bytes[0] <= 127)
                            {
                                Value = bytes[0];
                            }
                            else
                            {
                                Value = (short)(-256 + bytes[0]);
                            }
                        } break;
                    case WP4000Type.TypeS16:
                        {
                            ByteBuffer buf = new ByteBuffer(bytes);
                            // The unsigned 16-bit read is cast to short, which in the default
                            // unchecked context wraps, so 65534 becomes -2.
                            Value = (short)buf.ReadUInt16BigEndian();
                        } break;
                    default:
                        {
                            throw new WP4000TypeException();
                        }
                }
            }
            catch (ParsingValuesException)
            {
                throw new WP4000TypeException();
            }

        }

        public DotNetType DotNetRepresentationType { get; private set; }

        public string StringRepresentation
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
        }

        public WP4000Type TypeOfValue { get; private set; }
    }
}
