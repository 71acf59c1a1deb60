/*
 * Converts one controller value between its wire form and display text, and back again for
 * updates. The receive path is ReadValue, which stores the raw number, text or date, and then
 * ApplyModifiers, which scales and rounds numbers into StringValue. The send path is
 * SetStringForSending, then CheckValue, then SendValue. CheckValue undoes the scaling, checks
 * ranges and parses floating text, and SendValue writes a type byte followed by the payload. Both
 * paths share the type, modifier and value fields. CheckValue relies on the modifier fields that
 * ApplyModifiers last stored, so ApplyModifiers must run first on an instance that is later sent.
 */
using System;
using System.Globalization;
using System.Text;

using QuavaRel.MenuProtocol.Exceptions;
using QuavaRel.MenuProtocol.SAL;

#pragma warning disable CS0618

namespace QuavaRel.MenuProtocol.BL.Protocol
{
    /// <summary>
    /// Holds a single value of whatever ControllerValueType was last read or assigned. The private
    /// fields keep it between the read, display, check and send steps.
    /// </summary>
    class Value : ProtocolConstant, IValue
    {
        /// <summary>
        /// Defaults to 1 so that Multiply or Divide leave a number unchanged until ApplyModifiers
        /// stores the real scale.
        /// </summary>
        int _modifierValue = 1;
        /// <summary>
        /// Holds every integer type and Sangle, so one field covers the full range up to UInt64
        /// without overflow.
        /// </summary>
        decimal _decimalValue;
        /// <summary>
        /// Set by ReadValue for both Float32 and Double64, and by CheckValue when parsing Double64
        /// text for sending.
        /// </summary>
        double _doubleValue;
        /// <summary>
        /// Filled only by CheckValue's Float32 parse. SendValue writes this field for Float32, not
        /// _doubleValue.
        /// </summary>
        float _floatValue;
        string _stringToSend;
        ModifierType _modifierType;
        /// <summary>
        /// Signed, because a negative precision rounds to tens, hundreds and so on instead of to
        /// decimal places; see Round.
        /// </summary>
        sbyte _precision;

        /// <summary>
        /// Milliseconds of a fixed reference date as computed by
        /// ValueTransformation.TotalMiliseconds. Date values travel as a millisecond count relative
        /// to this offset in both directions.
        /// </summary>
        readonly long _caldazaOffset;

        public Value()
        {
            DateTime referencedDate = new DateTime(1980, 1, 1, 0, 0, 0); //1980 - 01 - 01

            // Computed once per instance. ReadValue passes it to DateFormat, and SendValue
            // subtracts it from the parsed date.
            _caldazaOffset = ValueTransformation.TotalMiliseconds(referencedDate);
        }

        public ControllerValueType TypeOfControllerValue
        {
            get;
            set;
        }

        /// <summary>
        /// Only this class sets it. Text types and Date set it directly in ReadValue, and numeric
        /// types get it from ApplyModifiers.
        /// </summary>
        public string StringValue
        {
            get;
            private set;
        }

        /// <summary>
        /// First step of the send path. It stores the user's text, which CheckValue and SendValue
        /// later read for Float32, Double64, Unistring and Date.
        /// </summary>
        public void SetStringForSending(string newString)
        {
            _stringToSend = newString;

            // Only types whose enum value is at or below SInt64 are parsed to decimal here. Other
            // types keep just the text, for CheckValue to parse where it handles them.
            if (TypeOfControllerValue <= ControllerValueType.SInt64)
            {
                try
                {
                    // InvariantCulture makes the dot the decimal separator whatever the device
                    // culture is. The result is still in scaled display units; CheckValue converts
                    // it back to raw units.
                    _decimalValue = decimal.Parse(_stringToSend, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    throw new ParsingUpdateValueException("Wrong format of value");
                }
                catch (OverflowException)
                {
                    throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessageWithoutRange(_stringToSend));
                }
            }
        }

        /// <summary>
        /// Stores the modifiers for later use by CheckValue, then builds StringValue for the
        /// current type. Text and Date types are left untouched, and the remaining listed types
        /// throw NotSupportedException.
        /// </summary>
        public void ApplyModifiers(ModifierType modifierType, int scale, sbyte precision)
        {
            _modifierType = modifierType;
            _modifierValue = scale;
            _precision = precision;
            switch (TypeOfControllerValue)
            {
                case ControllerValueType.Float32:
                    // ReadValue kept the Float32 reading in _doubleValue, so it is narrowed back
                    // to float before formatting.
                    StringValue = FloatToString((float)_doubleValue, _precision);
                    break;
                case ControllerValueType.Double64:
                    StringValue = DoubleToString(_doubleValue, _precision);
                    break;
                case ControllerValueType.UInt8:
                case ControllerValueType.UInt16:
                case ControllerValueType.UInt32:
                case ControllerValueType.UInt64:
                case ControllerValueType.SInt8:
                case ControllerValueType.SInt16:
                case ControllerValueType.SInt32:
                case ControllerValueType.SInt64:
                case ControllerValueType.Sangle:
                    // Any failure while scaling is turned into display text rather than thrown.
                    // Examples are a zero scale with Divide, an infinite exponent with
                    // MultiplyExp, or decimal overflow.
                    try
                    {
                        // The stored value is replaced by the scaled, rounded one. Example: raw
                        // 1234 with Divide, scale 10 and precision 1 gives 123.4.
                        _decimalValue = Modify(_decimalValue);
                    }
                    catch (Exception)
                    {
                        // Zeroing the value keeps a later send from using a half-modified number.
                        _decimalValue = 0;
                        StringValue = "Can not evaluate";
                        break;
                    }
                    // Invariant formatting already gives a dot. The Replace only matters if a
                    // comma ever appears, so the padding logic can search for '.'.
                    string stringSource = _decimalValue.ToString(CultureInfo.InvariantCulture).Replace(",", ".");
                    if (0 < precision)
                    {
                        // A positive precision needs a decimal point to pad after, so 5 with
                        // precision 2 first becomes "5.".
                        if (!stringSource.Contains("."))
                        {
                            stringSource += ".";
                        }
                    }
                    // With no dot (precision zero or negative), IndexOf returns -1. The loop
                    // condition then compares the full length with a precision of zero or less and
                    // adds nothing.
                    int position = stringSource.IndexOf('.');
                    // Pads with zeros up to the precision. Example: "123.4" with precision 2 has
                    // one digit after the dot, so it becomes "123.40".
                    while (stringSource.Length - position - 1 < precision)
                    {
                        stringSource += "0";
                    }
                    StringValue = stringSource;
                    break;
                case ControllerValueType.Unichar:
                case ControllerValueType.Unistring:
                case ControllerValueType.Date:
                    break;
                case ControllerValueType.Asciichar:
                case ControllerValueType.Asciistring:
                case ControllerValueType.Coordinate:
                case ControllerValueType.ModRepVersion:
                case ControllerValueType.Bandwidth:
                case ControllerValueType.Loadlevel:
                case ControllerValueType.Sequence:
                case ControllerValueType.RxLevel:
                case ControllerValueType.Percent100:
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// First step of the receive path. It records the type and reads exactly one value of that
        /// type from the reader. Numeric types only fill the raw fields, and StringValue for them
        /// comes from ApplyModifiers.
        /// </summary>
        public void ReadValue(IValueReader reader, ControllerValueType typeOfControllerValue)
        {
            TypeOfControllerValue = typeOfControllerValue;

            switch (typeOfControllerValue)
            {
                case ControllerValueType.UInt8:
                    _decimalValue = reader.ReadUInt8();
                    break;
                case ControllerValueType.UInt16:
                    _decimalValue = reader.ReadUInt16();
                    break;
                case ControllerValueType.UInt32:
                    _decimalValue = reader.ReadUInt32();
                    break;
                case ControllerValueType.UInt64:
                    _decimalValue = reader.ReadUInt64();
                    break;
                case ControllerValueType.SInt8:
                    _decimalValue = reader.ReadSInt8();
                    break;
                case ControllerValueType.SInt16:
                    _decimalValue = reader.ReadSInt16();
                    break;
                case ControllerValueType.SInt32:
                    _decimalValue = reader.ReadSInt32();
                    break;
                case ControllerValueType.SInt64:
                    _decimalValue = reader.ReadSInt64();
                    break;
                case ControllerValueType.Float32:
                    _doubleValue = reader.ReadFloat32();
                    break;
                case ControllerValueType.Double64:
                    _doubleValue = reader.ReadDouble64();
                    break;
                case ControllerValueType.Unichar:
                    StringValue = reader.ReadChar().ToString(CultureInfo.InvariantCulture);
                    break;
                case ControllerValueType.Unistring:
                    StringValue = reader.ReadString();
                    break;
                case ControllerValueType.Date:
                    long miliseconds = reader.ReadSInt64();
                    // The wire value is milliseconds relative to _caldazaOffset. DateFormat turns
                    // that into display text.
                    StringValue = ValueTransformation.DateFormat(miliseconds, _caldazaOffset);
                    break;
                case ControllerValueType.Sangle:
                    // Sangle gets a provisional StringValue right away. ApplyModifiers then
                    // replaces it with the scaled text.
                    _decimalValue = new decimal(reader.ReadSangle());
                    StringValue = _decimalValue.ToString(CultureInfo.InvariantCulture);
                    break;
                default:
                    // StringValue is set before throwing so that any caller showing it still has
                    // text for an unknown type.
                    StringValue = "Not yet supported";
                    throw new ControllerValueException("Unexpected/Unsupported value type");
            }
        }

        /// <summary>
        /// Last step of the send path, run after CheckValue has left the field for this type in raw
        /// units. Each case writes the type code as one byte and then the payload in the writer's
        /// encoding for that type. Types not listed throw.
        /// </summary>
        public void SendValue(IValueWriter writer)
        {
            switch (TypeOfControllerValue)
            {
                case ControllerValueType.UInt8:
                    // Converting the decimal to an integer type truncates any fraction. CheckValue
                    // has already rounded and range-checked the value.
                    int tempValue0 = (int)_decimalValue;
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteUInt8(tempValue0);
                    break;
                case ControllerValueType.UInt16:
                    int tempValue1 = (int)_decimalValue;
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteUInt16(tempValue1);
                    break;
                case ControllerValueType.UInt32:
                    long tempValue2 = (long)_decimalValue;
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteUInt32(tempValue2);
                    break;
                case ControllerValueType.UInt64:
                    ulong tempValue3 = (ulong)_decimalValue;
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteUInt64(tempValue3);
                    break;
                case ControllerValueType.SInt8:
                    int tempValue4 = (int)_decimalValue;
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteSInt8(tempValue4);
                    break;
                case ControllerValueType.SInt16:
                    int tempValue5 = (int)_decimalValue;
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteSInt16(tempValue5);
                    break;
                case ControllerValueType.SInt32:
                    int tempValue6 = (int)_decimalValue;
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteUInt32(tempValue6);
                    break;
                case ControllerValueType.SInt64:
                    long tempValue7 = (long)_decimalValue;
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteSInt64(tempValue7);
                    break;
                case ControllerValueType.Float32:
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteFloat32(_floatValue);
                    break;
                case ControllerValueType.Double64:
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteDouble64(_doubleValue);
                    break;
                case ControllerValueType.Unistring:
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteString(_stringToSend);
                    break;
                case ControllerValueType.Date:
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    DateTime result = new DateTime();
                    // Parsing again here repeats the check done in CheckValue, which only
                    // confirmed that the text is a valid date.
                    result = DateTime.Parse(_stringToSend, CultureInfo.InvariantCulture);
                    // Reverses ReadValue: the absolute milliseconds minus the reference offset
                    // gives the relative count the controller expects.
                    writer.WriteSInt64(ValueTransformation.TotalMiliseconds(result) - _caldazaOffset);
                    break;
                case ControllerValueType.Sangle:
                    writer.WriteUInt8((byte)TypeOfControllerValue);
                    writer.WriteUInt32((int)_decimalValue);
                    break;
                default:
                    throw new Exception();
            }

        }

        /// <summary>
        /// Second step of the send path. The first switch converts integer and Sangle values from
        /// display units back to raw units. The second switch checks the raw value against the wire
        /// type's range, or parses floating text. Failures throw ParsingUpdateValueException, or
        /// ControllerValueException from ReAdjust.
        /// </summary>
        public void CheckValue()
        {
            switch (TypeOfControllerValue)
            {
                case ControllerValueType.UInt8:
                case ControllerValueType.UInt16:
                case ControllerValueType.UInt32:
                case ControllerValueType.UInt64:
                case ControllerValueType.SInt8:
                case ControllerValueType.SInt16:
                case ControllerValueType.SInt32:
                case ControllerValueType.SInt64:
                case ControllerValueType.Sangle:
                    // Example: text "123.4" with Divide, scale 10 and precision 1 rounds to 123.4
                    // and is multiplied back to 1234 before the range check.
                    _decimalValue = UnModify(_decimalValue);
                    break;
            }

            switch (TypeOfControllerValue)
            {
                case ControllerValueType.UInt8:
                    // Every integer type is first held to the protocol-wide input limits in
                    // ProtocolConstant, and then to the limits of its own width.
                    CheckForGeneralIntInputRange(_decimalValue);
                    // (1 << 8) - 1 is 255, the largest byte. For example, 256 fails here after
                    // unscaling.
                    if (_decimalValue < 0 || _decimalValue > (1 << 8) - 1)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(_decimalValue.ToString(CultureInfo.InvariantCulture), byte.MinValue.ToString(CultureInfo.InvariantCulture), byte.MaxValue.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                case ControllerValueType.UInt16:
                    CheckForGeneralIntInputRange(_decimalValue);
                    // (1 << 16) - 1 is 65535, the largest ushort.
                    if (_decimalValue < 0 || _decimalValue > (1 << 16) - 1)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(_decimalValue.ToString(CultureInfo.InvariantCulture), ushort.MinValue.ToString(CultureInfo.InvariantCulture), ushort.MaxValue.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                case ControllerValueType.UInt32:
                    CheckForGeneralIntInputRange(_decimalValue);
                    if (_decimalValue < 0 || _decimalValue > uint.MaxValue)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(_decimalValue.ToString(CultureInfo.InvariantCulture), UInt32.MinValue.ToString(CultureInfo.InvariantCulture), UInt32.MaxValue.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                case ControllerValueType.UInt64:
                    CheckForGeneralIntInputRange(_decimalValue);
                    if (_decimalValue < 0 || _decimalValue > ulong.MaxValue)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(_decimalValue.ToString(CultureInfo.InvariantCulture), UInt32.MinValue.ToString(CultureInfo.InvariantCulture), UInt32.MaxValue.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                case ControllerValueType.SInt8:
                    CheckForGeneralIntInputRange(_decimalValue);
                    if (_decimalValue < MinSInt8 || _decimalValue > MaxSInt8)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(_decimalValue.ToString(CultureInfo.InvariantCulture), MinSInt8.ToString(CultureInfo.InvariantCulture), MaxSInt8.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                case ControllerValueType.SInt16:
                    CheckForGeneralIntInputRange(_decimalValue);
                    if (_decimalValue < Int16.MinValue || _decimalValue > Int16.MaxValue)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(_decimalValue.ToString(CultureInfo.InvariantCulture), Int16.MinValue.ToString(CultureInfo.InvariantCulture), Int16.MaxValue.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                case ControllerValueType.SInt32:
                    CheckForGeneralIntInputRange(_decimalValue);
                    if (_decimalValue < Int32.MinValue || _decimalValue > Int32.MaxValue)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(_decimalValue.ToString(CultureInfo.InvariantCulture), Int32.MinValue.ToString(CultureInfo.InvariantCulture), Int32.MaxValue.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                case ControllerValueType.SInt64:
                    CheckForGeneralIntInputRange(_decimalValue);
                    if (_decimalValue < Int64.MinValue || _decimalValue > Int64.MaxValue)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(_decimalValue.ToString(CultureInfo.InvariantCulture), Int64.MinValue.ToString(CultureInfo.InvariantCulture), Int64.MaxValue.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                case ControllerValueType.Sangle:
                    CheckForGeneralIntInputRange(_decimalValue);
                    if (_decimalValue < 0 || _decimalValue > Int32.MaxValue)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(_decimalValue.ToString(CultureInfo.InvariantCulture), Int32.MaxValue.ToString(CultureInfo.InvariantCulture), Int64.MaxValue.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                case ControllerValueType.Float32:
                    try
                    {
                        // The result goes into _floatValue, which is the field SendValue writes
                        // for Float32. Any parse failure, format or overflow, is reported as out
                        // of range.
                        _floatValue = float.Parse(_stringToSend, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessageWithoutRange(_stringToSend));
                    }
                    break;
                case ControllerValueType.Double64:
                    try
                    {
                        _doubleValue = double.Parse(_stringToSend, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessageWithoutRange(_stringToSend));
                    }
                    break;
                case ControllerValueType.Date:
                    try
                    {
                        // Only checks that the text is a date; the parsed result is dropped and
                        // SendValue parses it again. Only FormatException is converted here.
                        DateTime.Parse(_stringToSend, CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                        throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessageWithoutRange(_stringToSend));
                    }
                    break;
                case ControllerValueType.Unichar:
                case ControllerValueType.Unistring:
                case ControllerValueType.Asciichar:
                case ControllerValueType.Asciistring:
                case ControllerValueType.Coordinate:
                case ControllerValueType.ModRepVersion:
                case ControllerValueType.Bandwidth:
                case ControllerValueType.Loadlevel:
                case ControllerValueType.Sequence:
                case ControllerValueType.RxLevel:
                case ControllerValueType.Percent100:
                default:
                    break;
            }
        }

        /// <summary>
        /// Rounds with Round only when precision is non-zero, then pads with zeros in the same way
        /// as ApplyModifiers. Example: 2.5 with precision 2 gives "2.50".
        /// </summary>
        string DecimalToString(decimal source, int precision)
        {
            string stringSource = (precision == 0 ? source.ToString(CultureInfo.InvariantCulture) : Round(source, precision).ToString(CultureInfo.InvariantCulture)).Replace(",", ".");
            if (0 < precision)
            {
                if (!stringSource.Contains("."))
                {
                    stringSource += ".";
                }
            }
            int position = stringSource.IndexOf('.');
            while (stringSource.Length - position - 1 < precision)
            {
                stringSource += "0";
            }
            return stringSource;

        }

        string DoubleToString(double source, int precision)
        {
            // Magnitudes above 1e10 use exponential text such as "1.500000E+010" instead of the
            // decimal path.
            if (source > 1e10 || source < -1e10)
            {
                return source.ToString("E", CultureInfo.InvariantCulture);
            }
            else
            {
                // Within ±1e10 the cast to decimal fits, so formatting goes through
                // DecimalToString.
                return DecimalToString((decimal)source, precision);
            }


        }

        string FloatToString(float source, int precision)
        {
            if (source > 1e10 || source < -1e10)
            {
                return source.ToString("E", CultureInfo.InvariantCulture);
            }
            else
            {
                return DecimalToString((decimal)source, precision);
            }
        }

        /// <summary>
        /// Display direction: scale first, then round to the stored precision. UnModify does the
        /// same steps in reverse order.
        /// </summary>
        decimal Modify(decimal value)
        {
            value = Adjust(value);
            value = Round(value, _precision);
            return value;
        }

        /// <summary>
        /// Non-negative precision rounds to that many decimal places. A negative precision divides
        /// by 10 once per step, rounds to an integer and multiplies back. Example: 1234 with
        /// precision -2 becomes 12.34, then 12, then 1200. Math.Round on decimal rounds halves to
        /// even, so 12.5 becomes 12.
        /// </summary>
        static decimal Round(decimal value, int precision)
        {
            if (precision < 0)
            {
                int count = precision;
                // Counts up from the negative precision to zero, dividing once per step.
                for (; count < 0; count++)
                {
                    value /= 10;
                }
                value = Math.Round(value, 0);
                // Counts back down from zero to the precision, so the number of multiplications
                // equals the number of divisions.
                for (; count != precision; count--)
                {
                    value *= 10;
                }

            }
            else
            {
                value = Math.Round(value, precision);
            }
            return value;
        }

        /// <summary>
        /// Applies the modifier in the display direction. Divide and Multiply use the integer scale
        /// directly. The Exp variants use ValueTransformation.CalculateExponent of the scale. None
        /// leaves the value unchanged.
        /// </summary>
        decimal Adjust(decimal value)
        {
            if (_modifierType != ModifierType.None)
            {
                if (_modifierType == ModifierType.Divide)
                {
                    value = decimal.Divide(value, _modifierValue);
                }
                else if (_modifierType == ModifierType.Multiply)
                {
                    value = decimal.Multiply(value, _modifierValue);
                }
                else if (_modifierType == ModifierType.MultiplyExp)
                {
                    double exp = ValueTransformation.CalculateExponent(_modifierValue);
                    if (double.IsInfinity(exp))
                    {
                        // An infinite multiplier cannot be held in a decimal, so it throws.
                        // ApplyModifiers catches this and shows "Can not evaluate".
                        throw new ControllerValueException("Infinity exponent");
                    }
                    value = decimal.Multiply(value, (decimal)exp);
                }
                else if (_modifierType == ModifierType.DivideExp)
                {
                    double exp = ValueTransformation.CalculateExponent(_modifierValue);
                    if (double.IsInfinity(exp))
                    {
                        // Dividing by an infinite exponent is treated as a result of zero instead
                        // of an error.
                        value = 0;
                    }
                    else
                    {
                        value = decimal.Divide(value, (decimal)exp);
                    }

                }
            }
            return value;
        }

        /// <summary>
        /// Inverse of Modify for values the user typed. It rounds to the precision first, so the
        /// text matches what was shown, and then undoes the scaling.
        /// </summary>
        decimal UnModify(decimal value)
        {
            value = Round(value, _precision);
            value = ReAdjust(value);
            return value;
        }

        /// <summary>
        /// Each branch does the opposite operation of the matching branch in Adjust, so Multiply
        /// divides and DivideExp multiplies. Any failure, such as a zero scale or decimal overflow,
        /// is rethrown with the modifier type, value and precision in the message.
        /// </summary>
        decimal ReAdjust(decimal val)
        {
            try
            {
                if (_modifierType == ModifierType.Multiply)
                {
                    val = decimal.Divide(val, _modifierValue);
                }
                else if (_modifierType == ModifierType.Divide)
                {
                    val = decimal.Multiply(val, _modifierValue);
                }
                else if (_modifierType == ModifierType.DivideExp)
                {
                    val = decimal.Multiply(val, (decimal)ValueTransformation.CalculateExponent(_modifierValue));
                }
                else if (_modifierType == ModifierType.MultiplyExp)
                {
                    double exp = ValueTransformation.CalculateExponent(_modifierValue);
                    if (double.IsInfinity(exp))
                    {
                        // Mirrors Adjust's DivideExp case: an infinite divisor gives zero.
                        val = 0;
                    }
                    else
                    {
                        val = decimal.Divide(val, (decimal)exp);
                    }

                }
            }
            catch (Exception)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Faild to update parameter. Check the modifiers info: type = ").Append(_modifierType).Append(", value = ").Append(_modifierValue).Append(", precision = ").Append(_precision);
                throw new ControllerValueException(builder.ToString());
            }

            return val;
        }

        /// <summary>
        /// Shared lower and upper bound for every integer type and Sangle, checked before the
        /// type's own range.
        /// </summary>
        void CheckForGeneralIntInputRange(decimal value)
        {
            if (value < ProtocolConstant.MinAllowedIntInputNumber || value > ProtocolConstant.MaxAllowedIntInputNumber)
            {
                throw new ParsingUpdateValueException(ExceptionMessage.CreateOutOfRangeExceptionMessage(value.ToString(CultureInfo.InvariantCulture), ProtocolConstant.MinAllowedIntInputNumber.ToString(CultureInfo.InvariantCulture), ProtocolConstant.MaxAllowedIntInputNumber.ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
#pragma warning restore CS0618
