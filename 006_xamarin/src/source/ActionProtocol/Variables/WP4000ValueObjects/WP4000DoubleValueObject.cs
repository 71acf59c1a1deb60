/*
 * Decodes and encodes 8-byte big-endian TypeF64 values through ByteBuffer. The number is exposed
 * as a double and as text produced by WP4000TypeSystem.DoubleToString.
 */
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using System;

namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class WP4000DoubleValueObject : IVariableObjectValueGeneric<double>, IVariableObjectValue
    {
        public WP4000DoubleValueObject(WP4000Type type)
        {
            TypeOfValue = type;
            DotNetRepresentationType = DotNetType.Double;
        }

        public long ScaleValue { get; private set; }
        public int ScaleType { get; private set; }
        public int Precision { get; private set; }

        /// <summary>
        /// The bytes come from ParseValue, which has already checked that there are exactly eight
        /// of them.
        /// </summary>
        public void Unmarshal(byte[] bytes)
        {
            try
            {
                var buf = new ByteBuffer(bytes);
                var var = buf.ReadDoubleBigEndian();

                Value = var;
            }
            catch (ParsingValuesException)
            {
                // Buffer parse errors are rethrown as WP4000TypeException, so callers of
                // ParseValue deal with one error type for bad values.
                throw new WP4000TypeException();
            }
        }

        public DotNetType DotNetRepresentationType { get; private set; }

        public string StringRepresentation
        {
            // Delegates formatting, so values above 1e10 in magnitude print in exponent form and
            // smaller ones follow the Precision rule.
            get { return WP4000TypeSystem.DoubleToString(Value, Precision); }
        }

        public WP4000Type TypeOfValue { get; private set; }

        public double Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Only TypeF64 encodes, writing big-endian, which is the same byte order Unmarshal reads.
        /// </summary>
        public byte[] GetBytes(double userValue)
        {
            ByteBuffer buf = new ByteBuffer();
            switch (TypeOfValue)
            {
                case WP4000Type.TypeF64:
                    buf.WriteDoubleBigEndian(userValue);
                    return buf.ToByteArray();
                default:
                    throw new WP4000TypeException();
            }
        }
    }
}
