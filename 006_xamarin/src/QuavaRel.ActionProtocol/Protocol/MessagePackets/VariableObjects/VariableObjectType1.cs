/*
 * Holds one variable's descriptor fields and raw value bytes and moves them to and from a
 * ByteBuffer. UnmarshalMessage fills the fields from a buffer, taking the ID and name as
 * arguments, and GetBytes writes ID, name, a fixed byte and the same fields back in big-endian
 * order, with Length giving the byte count GetBytes produces. After reading, and in the copy
 * constructor, the raw bytes are decoded through WP4000TypeSystem.ParseValue into VariableObject,
 * which stays null when that throws UnsupportedException. The SetNumericData overloads,
 * SetStringData and SetRawData replace RawValue from caller data according to ValueType; they
 * change RawValue only, and VariableObject keeps its earlier value.
 */
using System;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.Controller;
using QuavaRel.ActionProtocol.Controller.WP4000ValueObjects;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;
using System.Text;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects
{
    public class VariableObjectType1 : IVariableObject, IByteSupplier, IResult
    {
        /// <summary>
        /// Bytes GetBytes writes besides the name text and the raw value: 2 for the ID, 1 for the
        /// name's zero terminator, 1 for the fixed byte, 1 scale type, 4 scale value, 1 precision,
        /// 1 unit type, 1 value type, 2 for the raw length and 8 for the timestamp, which add up to
        /// 22.
        /// </summary>
        private readonly int _baseType1Length = 22;

        /// <summary>
        /// Sets the descriptor fields and CollectTimeStamp from the arguments; RawValue, TimeStamp
        /// and VariableObject keep their defaults until UnmarshalMessage or a setter runs, and
        /// Length, GetBytes and ToString all read RawValue.Length.
        /// </summary>
        public VariableObjectType1(int objId, string objectName, int objectType, int scaleType, long scaleValue,
            int precision, int unitType, int valueType, long timestamp)
        {
            ObjectID = objId;
            ObejctName = objectName;
            ObjectType = objectType;
            ScaleType = scaleType;
            ScaleValue = scaleValue;
            Precision = precision;
            UnitType = unitType;
            ValueType = valueType;
            CollectTimeStamp = timestamp;
        }

        /// <summary>
        /// Copies the source's field values and then decodes VariableObject afresh from the copied
        /// raw bytes instead of taking the source's instance. RawValue is an array reference, so
        /// both objects share the same byte array; it is not cloned.
        /// </summary>
        public VariableObjectType1(VariableObjectType1 variableObject)
        {
            ObjectID = variableObject.ObjectID;
            ObejctName = variableObject.ObejctName;
            ObjectType = variableObject.ObjectType;
            ScaleType = variableObject.ScaleType;
            ScaleValue = variableObject.ScaleValue;
            Precision = variableObject.Precision;
            UnitType = variableObject.UnitType;
            ValueType = variableObject.ValueType;
            RawValue = variableObject.RawValue;
            TimeStamp = variableObject.TimeStamp;
            CollectTimeStamp = variableObject.CollectTimeStamp;

            // An unsupported value type does not fail the copy: VariableObject is left null, while
            // any other exception from ParseValue propagates out of the constructor.
            try
            {
                VariableObject = WP4000TypeSystem.ParseValue(ValueType, RawValue, ScaleType, ScaleValue, Precision,
                    UnitType);
            }
            catch (UnsupportedException)
            {
                VariableObject = null;
            }
        }

        /// <summary>
        /// Creates an object with every field at its default; UnmarshalMessage or the constructor
        /// arguments must supply ObejctName and RawValue before Length, GetBytes or ToString are
        /// used, since those read both.
        /// </summary>
        public VariableObjectType1()
        {
        }

        /// <summary>
        /// Get variable object type
        /// </summary>
        public int ObjectType { get; private set; }

        /// <summary>
        /// Get variable object id
        /// </summary>
        public int ObjectID { get; private set; }

        /// <summary>
        /// Get variable object name
        /// </summary>
        public string ObejctName { get; private set; }

        /// <summary>
        /// Get variable scale type
        /// </summary>
        public int ScaleType { get; private set; }

        /// <summary>
        /// Get scale value
        /// </summary>
        public long ScaleValue { get; private set; }

        /// <summary>
        /// Get variable precision
        /// </summary>
        public int Precision { get; private set; }

        /// <summary>
        /// Get variable object unit type
        /// </summary>
        public int UnitType { get; private set; }

        /// <summary>
        /// Get variable object value type
        /// </summary>
        public int ValueType { get; private set; }

        /// <summary>
        /// Get variable object value as byte array
        /// </summary>
        public byte[] RawValue { get; private set; }

        /// <summary>
        /// Get variable time stamp when data collected 
        /// </summary>
        public long TimeStamp { get; private set; }

        /// <summary>
        /// Get time stamp when variable was collected in software
        /// </summary>
        public long CollectTimeStamp { get; private set; }

        /// <summary>
        /// Get variable object value 
        /// </summary>
        public IVariableObjectValue VariableObject { get; private set; }

        /// <summary>
        /// The name is measured in UTF-8 bytes, matching what WriteStringUTF emits, not in
        /// characters. For example, name "T" and 4 raw bytes give 22 + 1 + 4 = 27, the exact count
        /// GetBytes appends.
        /// </summary>
        public int Length => _baseType1Length + Encoding.UTF8.GetByteCount(ObejctName) + RawValue.Length;

        /// <summary>
        /// Appends the object in the layout that _baseType1Length counts. The checked casts throw
        /// OverflowException rather than silently truncating a field that does not fit, e.g. a
        /// ScaleType of 300. ByteBuffer only appends, so an exception partway through leaves the
        /// bytes already written in the buffer.
        /// </summary>
        public void GetBytes(ByteBuffer byffer)
        {
            // WriteUInt16BigEndian throws ArgumentOutOfRangeException for an ObjectID outside
            // 0..65535.
            byffer.WriteUInt16BigEndian(ObjectID);
            // Writes the UTF-8 bytes followed by a zero byte, which ReadStringUTF uses as the
            // terminator.
            byffer.WriteStringUTF(ObejctName);
            // A constant 1 is written here, not the ObjectType property.
            byffer.WriteByte(1);
            byffer.WriteByte(checked((byte)ScaleType));
            // ScaleValue must lie within 0..4294967295 or WriteUInt32BigEndian throws
            // ArgumentOutOfRangeException.
            byffer.WriteUInt32BigEndian(ScaleValue);
            // The sbyte has no implicit conversion to byte, so the WriteByte(int) overload is used
            // and stores the two's-complement byte: Precision -2 is written as 0xFE and ReadSByte
            // turns it back into -2. Values outside -128..127 throw OverflowException at the
            // checked cast.
            byffer.WriteByte(checked((sbyte)Precision));
            byffer.WriteByte(checked((byte)UnitType));
            byffer.WriteByte(checked((byte)ValueType));
            // Length prefix for the raw bytes; a RawValue longer than 65535 bytes throws
            // ArgumentOutOfRangeException before any of its bytes are written.
            byffer.WriteUInt16BigEndian(RawValue.Length);
            byffer.WriteByteArrayAsIs(RawValue);
            // The timestamp is written as unsigned after subtracting a fixed offset that
            // UnmarshalMessage adds back. A negative TimeStamp, or one below the offset (including
            // the default 0), makes the checked expression throw OverflowException.
            byffer.WriteUInt64BigEndian(checked((ulong)TimeStamp - 315532800000ul));
        }

        /// <summary>
        /// Reads from the scale type byte onward, in the same order GetBytes writes. The buffer
        /// must therefore already be positioned past the ID, the zero-terminated name and the byte
        /// GetBytes writes after the name, which is why ID and name arrive as arguments.
        /// </summary>
        public void UnmarshalMessage(ByteBuffer buffer, int objectId, string objectName)
        {
            ObjectID = objectId;
            ObejctName = objectName;
            // CollectTimeStamp is the local receive time in Unix milliseconds, not a value taken
            // from the buffer.
            CollectTimeStamp = TimeHelper.GetCurrentTimeMs();

            ScaleType = buffer.ReadByte();
            // The unsigned 32-bit value comes back as a long, so bytes FF FF FF FF read as
            // 4294967295 rather than -1.
            ScaleValue = buffer.ReadUInt32BigEndian();
            Precision = buffer.ReadSByte();
            UnitType = buffer.ReadByte();
            ValueType = buffer.ReadByte();
            // The length prefix is in 0..65535. ReadBytes throws ParsingValuesException when fewer
            // bytes remain; fields read before that point stay assigned, and ReadingPosition stays
            // just after the length field.
            int len = buffer.ReadUInt16BigEndian();
            RawValue = buffer.ReadBytes(len);
            // Reads a signed value and adds the same offset GetBytes subtracts, so a TimeStamp
            // written by GetBytes reads back unchanged.
            TimeStamp = buffer.ReadInt64BigEndian() + 315532800000L;
            // Runs only after all fields are set. An UnsupportedException leaves VariableObject
            // null while the raw fields stay usable, and any other exception from ParseValue
            // propagates.
            try
            {
                VariableObject = WP4000TypeSystem.ParseValue(ValueType, RawValue, ScaleType, ScaleValue, Precision, UnitType);
            }
            catch (UnsupportedException)
            {
                VariableObject = null;
            }
        }

        /// <summary>
        /// ToStringArray concatenates the raw bytes with no separator, so {1, 23} and {12, 3} both
        /// appear as 123; Length is recomputed on each call.
        /// </summary>
        public override string ToString()
        {
            return $"BaseType1Length: {_baseType1Length}, ObjectType: {ObjectType}, ObjectID: {ObjectID}, ObejctName: {ObejctName}, ScaleType: {ScaleType}, ScaleValue: {ScaleValue}, Precision: {Precision}, UnitType: {UnitType}, ValueType: {ValueType}, RawValue: {RawValue.ToStringArray()}, TimeStamp: {TimeStamp}, CollectTimeStamp: {CollectTimeStamp}, VariableObject: {VariableObject}, Length: {Length}";
        }

        /// <summary>
        /// Turns a decimal into RawValue bytes for the current ValueType in four steps: optionally
        /// undo the scale, check the result against the type code's range, encode it with the
        /// matching WP4000 value object, then validate the bytes. Every failure throws before
        /// RawValue is assigned, so the old bytes survive.
        /// </summary>
        public void SetNumericData(decimal data, bool isScaled)
        {
            decimal f = data;
            // Scaling inverts the named operation. With Divide and ScaleValue 10, an input of 12.5
            // becomes 125; with ExponentDivide and ScaleValue 3, an input of 1.5 becomes 1500. A
            // scale type other than the four cases leaves f unchanged.
            if (isScaled)
            {
                try
                {
                    // The checked byte cast throws OverflowException for a ScaleType outside
                    // 0..255, and the catch below reports that as ParsingValuesException.
                    switch ((WP4000ScaleType)checked((byte)ScaleType))
                    {
                        case WP4000ScaleType.Divide:
                            f *= (decimal)ScaleValue;
                            break;
                        case WP4000ScaleType.Multiply:
                            // Decimal division by a ScaleValue of 0 throws DivideByZeroException,
                            // which the OverflowException catch does not convert.
                            f /= (decimal)ScaleValue;
                            break;
                        case WP4000ScaleType.ExponentDivide:
                            // 10^ScaleValue is cast to long under checked, so a ScaleValue of 19
                            // or more throws OverflowException; 18 is the largest exponent that
                            // fits.
                            f *= checked((long)System.Math.Pow(10.0, (double)ScaleValue));
                            break;
                        case WP4000ScaleType.ExponentMultiply:
                            f /= checked((long)System.Math.Pow(10.0, (double)ScaleValue));
                            break;
                    }
                }
                catch (OverflowException)
                {
                    // Decimal arithmetic throws OverflowException when a result exceeds the
                    // decimal range, and that case also ends here.
                    throw new ParsingValuesException("Data is out of range");
                }
            }
            byte[] array;
            try
            {
                // Each case bounds f to its type code's range before casting. Codes 1, 2, 3 and 4
                // accept unsigned 8-, 16-, 32- and 64-bit ranges, and codes 5, 6, 7, 8 and 11
                // accept signed ones. Decimal-to-integer casts truncate toward zero, so 12.7 is
                // stored as 12 for code 1.
                switch (ValueType)
                {
                    case 1:
                        {
                            if (f < decimal.Zero || f > new decimal(255))
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000ByteValueObject valueObject = new WP4000ByteValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((byte)f);
                            break;
                        }
                    case 5:
                        {
                            if (f < new decimal(-128) || f > new decimal(127))
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            // Code 5 is encoded with the short value object; only the range check
                            // above limits it to -128..127.
                            WP4000ShortValueObject valueObject = new WP4000ShortValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((short)f);
                            break;
                        }
                    case 2:
                        {
                            if (f < decimal.Zero || f > new decimal(65535))
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000IntegerValueObject valueObject = new WP4000IntegerValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((int)f);
                            break;
                        }
                    case 6:
                        {
                            if (f < new decimal(-32768) || f > new decimal(32767))
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000ShortValueObject valueObject = new WP4000ShortValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((short)f);
                            break;
                        }
                    case 3:
                        {
                            if (f < decimal.Zero || f > new decimal(4294967295))
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            // Code 3 values can exceed int, so they go through the long value
                            // object.
                            WP4000LongValueObject valueObject = new WP4000LongValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((long)f);
                            break;
                        }
                    case 7:
                        {
                            if (f < new decimal(-2147483648.0) || f > new decimal(2147483647.0))
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000IntegerValueObject valueObject = new WP4000IntegerValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((int)f);
                            break;
                        }
                    case 4:
                        {
                            if (f < decimal.Zero || f > new decimal(ulong.MaxValue))
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000ULongValueObject valueObject = new WP4000ULongValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((ulong)f);
                            break;
                        }
                    case 8:
                    // Codes 8 and 11 share the signed 64-bit range and the long encoder.
                    case 11:
                        {
                            if (f < new decimal(long.MinValue) || f > new decimal(long.MaxValue))
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000LongValueObject valueObject = new WP4000LongValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((long)f);
                            break;
                        }
                    case 13:
                        {
                            if ((float)f < float.MinValue || (float)f > float.MaxValue)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            // The decimal is converted to float, which keeps only about 7
                            // significant digits, so 1.23456789 is encoded as roughly 1.234568.
                            WP4000FloatValueObject valueObject = new WP4000FloatValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((float)f);
                            break;
                        }
                    case 14:
                        {
                            if ((double)f < double.MinValue || (double)f > double.MaxValue)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            // The decimal-to-double conversion rounds to roughly 15 to 17
                            // significant digits.
                            WP4000DoubleValueObject valueObject = new WP4000DoubleValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((double)f);
                            break;
                        }
                    default:
                        {
                            // Value types with no numeric encoder here, including the string type
                            // 9 used by SetStringData, throw WP4000TypeException.
                            throw new WP4000TypeException();
                        }
                }
            }
            catch (OverflowException)
            {
                // Catches overflow from decimal-to-integer casts that fall outside the target
                // type's range.
                throw new ParsingValuesException("Data is out of range");
            }
            // ValidateTypeValue checks the encoded bytes before the assignment, so if it throws,
            // RawValue keeps its previous bytes.
            WP4000TypeSystem.ValidateTypeValue((byte)ValueType, array);
            RawValue = array;
        }

        /// <summary>
        /// Follows the same steps as the decimal overload but in double arithmetic. Scaling cannot
        /// throw there: a huge product becomes infinity, which every range check below rejects.
        /// Division by a ScaleValue of 0 gives infinity, or NaN for an input of 0, instead of an
        /// exception.
        /// </summary>
        public void SetNumericData(double data, bool isScaled)
        {
            double d = data;
            if (isScaled)
            {
                try
                {
                    switch ((WP4000ScaleType)checked((byte)ScaleType))
                    {
                        case WP4000ScaleType.Divide:
                            d *= (double)ScaleValue;
                            break;
                        case WP4000ScaleType.Multiply:
                            d /= (double)ScaleValue;
                            break;
                        case WP4000ScaleType.ExponentDivide:
                            // Only the checked long cast of 10^ScaleValue can throw here; as in
                            // the decimal overload, a ScaleValue of 19 or more is reported as
                            // ParsingValuesException.
                            d *= (double)checked((long)System.Math.Pow(10.0, (double)ScaleValue));
                            break;
                        case WP4000ScaleType.ExponentMultiply:
                            d /= (double)checked((long)System.Math.Pow(10.0, (double)ScaleValue));
                            break;
                    }
                }
                catch (OverflowException)
                {
                    throw new ParsingValuesException("Data is out of range");
                }
            }
            byte[] array;
            try
            {
                // These integer casts are checked. They still truncate toward zero (254.9 becomes
                // 254), and they throw OverflowException for NaN, which passes every range
                // comparison; the catch then reports it as ParsingValuesException.
                switch (ValueType)
                {
                    case 1:
                        {
                            if (d < 0.0 || d > 255.0)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000ByteValueObject valueObject = new WP4000ByteValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes(checked((byte)d));
                            break;
                        }
                    case 5:
                        {
                            if (d < -128.0 || d > 127.0)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000ShortValueObject valueObject = new WP4000ShortValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes(checked((short)d));
                            break;
                        }
                    case 2:
                        {
                            if (d < 0.0 || d > 65535.0)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000IntegerValueObject valueObject = new WP4000IntegerValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes(checked((int)d));
                            break;
                        }
                    case 6:
                        {
                            if (d < -32768.0 || d > 32767.0)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000ShortValueObject valueObject = new WP4000ShortValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes(checked((short)d));
                            break;
                        }
                    case 3:
                        {
                            if (d < 0.0 || d > 4294967295.0)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000LongValueObject valueObject = new WP4000LongValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes(checked((long)d));
                            break;
                        }
                    case 7:
                        {
                            if (d < -2147483648.0 || d > 2147483647.0)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000IntegerValueObject valueObject = new WP4000IntegerValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes(checked((int)d));
                            break;
                        }
                    case 4:
                        {
                            if (d < 0.0 || d > 1.8446744073709552E+19)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000LongValueObject valueObject = new WP4000LongValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes(checked((long)d));
                            break;
                        }
                    case 8:
                    case 11:
                        {
                            if (d < -9.2233720368547758E+18 || d > 9.2233720368547758E+18)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000LongValueObject valueObject = new WP4000LongValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes(checked((long)d));
                            break;
                        }
                    case 13:
                        {
                            // The bounds are float.MaxValue written as a double; a value inside
                            // them is rounded to float precision by the cast below.
                            if (d < -3.4028234663852886E+38 || d > 3.4028234663852886E+38)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000FloatValueObject valueObject = new WP4000FloatValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes((float)d);
                            break;
                        }
                    case 14:
                        {
                            // Both comparisons are true for negative and positive infinity, so
                            // infinite results from scaling are rejected here.
                            if (d < double.MinValue || d > double.MaxValue)
                            {
                                throw new ParsingValuesException("Data is out of range");
                            }
                            WP4000DoubleValueObject valueObject = new WP4000DoubleValueObject((WP4000Type)checked((byte)ValueType));
                            array = valueObject.GetBytes(d);
                            break;
                        }
                    default:
                        {
                            throw new WP4000TypeException();
                        }
                }
            }
            catch (OverflowException)
            {
                throw new ParsingValuesException("Data is out of range");
            }
            // As in the decimal overload, RawValue changes only after validation returns.
            WP4000TypeSystem.ValidateTypeValue((byte)ValueType, array);
            RawValue = array;
        }

        /// <summary>
        /// Only value type 9 accepts text; any other ValueType throws WP4000TypeException before
        /// RawValue changes. The bytes come from the string value object's encoding and are
        /// assigned without a ValidateTypeValue call.
        /// </summary>
        public void SetStringData(string value)
        {
            if (ValueType != 9)
            {
                throw new WP4000TypeException();
            }
            WP4000StringValueObject valueObject = new WP4000StringValueObject((WP4000Type)((byte)ValueType));
            RawValue = valueObject.GetBytes(value);
        }

        /// <summary>
        /// Stores caller-supplied bytes as they are once ValidateTypeValue accepts them for the
        /// current ValueType. No scaling or range check applies, and the array is kept by reference
        /// rather than copied, so later changes by the caller show up in RawValue.
        /// </summary>
        public void SetRawData(byte[] bytes)
        {
            WP4000TypeSystem.ValidateTypeValue((byte)ValueType, bytes);
            RawValue = bytes;
        }
    }
}
