/*
 * Decodes and encodes 4-byte big-endian TypeF32 values through ByteBuffer. The number is exposed
 * as a float and as text produced by WP4000TypeSystem.FloatToString.
 */
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class WP4000FloatValueObject : IVariableObjectValueGeneric<float>, IVariableObjectValue
    {
        public WP4000FloatValueObject(WP4000Type type)
        {
            TypeOfValue = type;
            DotNetRepresentationType = DotNetType.Float;
        }

        public long ScaleValue { get; private set; }
        public int ScaleType { get; private set; }
        public int Precision { get; private set; }

        /// <summary>
        /// The bytes come from ParseValue, which has already checked that there are exactly four of
        /// them.
        /// </summary>
        public void Unmarshal(byte[] bytes)
        {
            try
            {
                ByteBuffer buf = new ByteBuffer(bytes);
                float var = buf.ReadFloatBigEndian();
                Value = var;
            }
            catch (ParsingValuesException)
            {
                // Buffer parse errors become WP4000TypeException, matching the other numeric value
                // objects.
                throw new WP4000TypeException();
            }
        }

        public DotNetType DotNetRepresentationType { get; private set; }

        public string StringRepresentation
        {
            // Values above 1e10 in magnitude print in exponent form, and smaller ones follow the
            // Precision rule in FloatToString.
            get { return WP4000TypeSystem.FloatToString(Value, Precision); }
        }

        public WP4000Type TypeOfValue { get; private set; }

        public float Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Only TypeF32 encodes, writing big-endian so that Unmarshal reads the value back
        /// unchanged.
        /// </summary>
        public byte[] GetBytes(float userValue)
        {
            var buf = new ByteBuffer();
            switch (TypeOfValue)
            {
                case WP4000Type.TypeF32:
                    buf.WriteFloatBigEndian(userValue);
                    return buf.ToByteArray();
                default:
                    throw new WP4000TypeException();
            }
        }
    }
}
