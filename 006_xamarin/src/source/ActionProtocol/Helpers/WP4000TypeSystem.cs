/*
 * Converts raw controller bytes into typed value objects and formats numbers for display.
 * ParseValue is the entry point. It checks a non-empty byte array against the length
 * ValidateTypeValue expects for the type code and picks a value object: numeric codes go through
 * ParseNumericValue, while strings and time are handled directly. That object then Unmarshals the
 * bytes, and an empty array is first replaced by a zero-filled buffer sized by GetObjectLength.
 * GetStringValue and GetDoubleValue both run ParseValue and then read the object back as text or
 * as a double. DoubleToString, FloatToString and GetFormatString supply the text formatting used
 * by the floating-point value objects.
 */
using QuavaRel.ActionProtocol.Controller.WP4000ValueObjects;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using System;
using System.Linq;
using System.Globalization;

namespace QuavaRel.ActionProtocol.Controller
{
    static class WP4000TypeSystem
    {
       /// <summary>
       /// Validates whether the value of specified variable matches the type.
        /// This function is used to verify user input
       /// </summary>
       /// <param name="valueType"></param>
       /// <param name="value"></param>
       /// <returns></returns>
        public static bool ValidateTypeValue(byte valueType, byte[] value)
        {
            // Each type code maps to an exact wire length, and strings need at least one byte. For
            // example, TypeS16 with three bytes returns false rather than throwing. A null array
            // fails at the Length read with NullReferenceException.
            switch (valueType)
            {
                case (byte)WP4000Type.TypeU8:
                case (byte)WP4000Type.TypeS8:
                    return value.Length == 1;
                case (byte)WP4000Type.TypeU16:
                case (byte)WP4000Type.TypeS16:
                    return value.Length == 2;
                case (byte)WP4000Type.TypeU32:
                case (byte)WP4000Type.TypeS32:
                case (byte)WP4000Type.TypeF32:
                    return value.Length == 4;
                case (byte)WP4000Type.TypeU64:
                case (byte)WP4000Type.TypeS64:
                case (byte)WP4000Type.TypeTIME:
                case (byte)WP4000Type.TypeF64:
                    return value.Length == 8;
                case (byte)WP4000Type.TypeString:
                case (byte)WP4000Type.TypeEncryptedString:
                    // Any non-empty array passes for both string types, so the length check says
                    // nothing about the text itself.
                    return value.Length != 0;
                default:
                    // Unknown codes throw instead of returning false, so callers see
                    // UnsupportedException rather than a failed check.
                    throw new UnsupportedException();
            }


        }

        /// <summary>
        /// Parses the bytes and returns the object's StringRepresentation, so it throws whatever
        /// ParseValue throws.
        /// </summary>
        public static string GetStringValue(int valueType, byte[] value, int scaleType, long scaleValue, int precision, int unitType)
        {
            return ParseValue(valueType, value, scaleType, scaleValue, precision, unitType).StringRepresentation;

        }

        /// <summary>
        /// Parses value for specified type
        /// </summary>
        /// <param name="valueType"></param>
        /// <param name="value"></param>
        /// <param name="scaleType"></param>
        /// <param name="scaleValue"></param>
        /// <param name="precision"></param>
        /// <param name="unitType"></param>
        /// <returns></returns>
        /// <exception cref="WP4000TypeException">Thrown when value of type is incorrect.</exception>
        /// <exception cref="UnsupportedException">Thrown when type is not supported.</exception>

        public static IVariableObjectValue ParseValue(int valueType, byte[] value, int scaleType, long scaleValue, int precision, int unitType)
        {
            // Length is only checked for non-empty input. An empty array means the variable exists
            // without a value and is handled after the object is created.
            if (value.Length != 0)
            {
                if (!ValidateTypeValue((byte)valueType, value))
                {
                    // A wrong length, such as three bytes for TypeU32, lands here. An unknown code
                    // has already thrown UnsupportedException inside ValidateTypeValue.
                    throw new WP4000TypeException();
                }
            }

            IVariableObjectValue var;
            // The ten fixed-width numeric codes share ParseNumericValue. TIME is matched
            // separately and gets WP4000TimeValueObject, even though it is also 8 bytes wide.
            switch (valueType)
            {
                case (byte)WP4000Type.TypeU8:
                case (byte)WP4000Type.TypeU16:
                case (byte)WP4000Type.TypeU32:
                case (byte)WP4000Type.TypeU64:
                case (byte)WP4000Type.TypeS8:
                case (byte)WP4000Type.TypeS16:
                case (byte)WP4000Type.TypeS32:
                case (byte)WP4000Type.TypeS64:
                case (byte)WP4000Type.TypeF32:
                case (byte)WP4000Type.TypeF64:
                    {
                        var = ParseNumericValue(valueType, value, scaleType, scaleValue, precision);
                    } break;
                case (byte)WP4000Type.TypeString:
                case (byte)WP4000Type.TypeEncryptedString:
                    {
                        var = new WP4000StringValueObject((WP4000Type)(byte)valueType);
                    } break;
                case (byte)WP4000Type.TypeTIME:
                    {
                        var = new WP4000TimeValueObject((WP4000Type)(byte)valueType);
                    } break;
                default:
                    {
                        // An unknown code only gets this far with empty input, since non-empty
                        // input with such a code was already rejected by ValidateTypeValue.
                        throw new UnsupportedException();
                    }
            }
                // variable exists but has no value

                if (value.Length == 0)
                {
                    // create value of corresponding type
                    int objectSize = GetObjectLength((WP4000Type)(byte)valueType);
                    // GetObjectLength gives 0 for strings. A single zero byte lets
                    // WP4000StringValueObject.Unmarshal decode an empty string, because it cuts
                    // its text at the first '\0'. TypeEncryptedString keeps length 0.
                    if (valueType == (byte)WP4000Type.TypeString)
                        objectSize = 1;
                    // For numeric types the buffer has the type's full width, e.g. 8 zero bytes
                    // for TypeF64, so Unmarshal yields 0.
                    byte[] buffer = new byte[objectSize];
                    for (int i = 0; i < objectSize; i++)
                    {
                        buffer[i] = 0;
                    }
                    var.Unmarshal(buffer);
                    return var;
                }
                // Non-empty input has already passed the length check, so Unmarshal receives
                // exactly the width its type expects.
                var.Unmarshal(value);

            return var;
        }
        /// <summary>
        /// Parses numeric values
        /// </summary>
        /// <param name="valueType"></param>
        /// <param name="value"></param>
        /// <param name="scaleType"></param>
        /// <param name="scaleValue"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        private static IVariableObjectValue ParseNumericValue(int valueType, byte[] value, int scaleType, long scaleValue, int precision)
        {

            IVariableObjectValue var;
            // Maps each wire type to a .NET carrier: U8 to byte, S8 and S16 to short, U16 and S32
            // to int, U32, S64 and TIME to long, U64 to ulong, F32 to float and F64 to double.
            // Unsigned types move one size up so their full range fits; for example, U16 65535
            // still fits in an int.
            switch (valueType)
            {
                case (byte)WP4000Type.TypeU8:
                    {
                        var = new WP4000ByteValueObject((WP4000Type)(byte)valueType);
                    } break;
                case (byte)WP4000Type.TypeS8:
                case (byte)WP4000Type.TypeS16:
                    {
                        var = new WP4000ShortValueObject((WP4000Type)(byte)valueType);
                    } break;
                case (byte)WP4000Type.TypeU16:
                case (byte)WP4000Type.TypeS32:
                    {
                        var = new WP4000IntegerValueObject((WP4000Type)(byte)valueType);
                    } break;
                case (byte)WP4000Type.TypeEncryptedString:
                    {
                        var = new WP4000StringValueObject((WP4000Type)(byte)valueType);
                    } break;
                case (byte)WP4000Type.TypeU32:
                case (byte)WP4000Type.TypeS64:
                case (byte)WP4000Type.TypeTIME:
                    {
                        var = new WP4000LongValueObject((WP4000Type)(byte)valueType);
                    } break;
                case (byte)WP4000Type.TypeU64:
                    {
                        var = new WP4000ULongValueObject((WP4000Type)(byte)valueType);
                    } break;
                case (byte)WP4000Type.TypeF32:
                    {
                        var = new WP4000FloatValueObject((WP4000Type)(byte)valueType);
                    } break;
                case (byte)WP4000Type.TypeF64:
                    {
                        var = new WP4000DoubleValueObject((WP4000Type)(byte)valueType);
                    } break;
                default:
                    {
                        // Non-numeric codes here throw WP4000TypeException, unlike the
                        // UnsupportedException thrown by ValidateTypeValue.
                        throw new WP4000TypeException();
                    }
            }
            return var;
        }

        /// <summary>
        /// Returns number of bytes needed to represent value of variable of specified type
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public static int GetObjectLength(WP4000Type objectType)
        {
            // Returns the same widths ValidateTypeValue checks. Both string types and any unknown
            // code give 0, so 0 means no fixed width rather than an error.
            switch (objectType)
            {
                case WP4000Type.TypeU8:
                case WP4000Type.TypeS8:
                    return 1;
                case WP4000Type.TypeU16:
                case WP4000Type.TypeS16:
                    return 2;
                case WP4000Type.TypeU32:
                case WP4000Type.TypeS32:
                case WP4000Type.TypeF32:
                    return 4;
                case WP4000Type.TypeU64:
                case WP4000Type.TypeS64:
                case WP4000Type.TypeTIME:
                case WP4000Type.TypeF64:
                    return 8;
                case WP4000Type.TypeEncryptedString:
                    return 0;
                case WP4000Type.TypeString:
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns a double value represented by byte array
        /// </summary>
        /// <param name="valueType"></param>
        /// <param name="data"></param>
        /// <param name="scaleType"></param>
        /// <param name="scaleValue"></param>
        /// <param name="precision"></param>
        /// <param name="unitType"></param>
        /// <returns></returns>
        public static double GetDoubleValue(int valueType, byte[] data, int scaleType, long scaleValue, int precision, int unitType)
        {
            // Parsing comes first, so type and length errors surface as ParseValue's exceptions
            // before any conversion.
            IVariableObjectValue value = ParseValue(valueType, data, scaleType, scaleValue, precision, unitType);
            double result = 0;
            // Dispatches on the declared .NET carrier, casts to the matching generic interface and
            // widens the number implicitly to double. TIME arrives through the Long case because
            // WP4000TimeValueObject inherits DotNetType.Long. Long and ulong values beyond 2^53
            // lose low digits in this conversion.
            switch (value.DotNetRepresentationType)
            {
                case DotNetType.Double:
                    result = ((IVariableObjectValueGeneric<double>)value).Value;
                    break;
                case DotNetType.Byte:
                    result = ((IVariableObjectValueGeneric<byte>)value).Value;
                    break;
                case DotNetType.Int:
                    result = ((IVariableObjectValueGeneric<int>)value).Value;
                    break;
                case DotNetType.Long:
                    result = ((IVariableObjectValueGeneric<long>)value).Value;
                    break;
                case DotNetType.ULong:
                    result = ((IVariableObjectValueGeneric<ulong>)value).Value;
                    break;
                case DotNetType.Short:
                    result = ((IVariableObjectValueGeneric<short>)value).Value;
                    break;
                case DotNetType.Float:
                    result = ((IVariableObjectValueGeneric<float>)value).Value;
                    break;
                case DotNetType.String:
                    {
                        try
                        {
                            // Strings are parsed with the invariant culture, so "3.5" gives 3.5
                            // regardless of the device locale. Parse errors pass unchanged to the
                            // caller.
                            result = double.Parse(((IVariableObjectValueGeneric<string>)value).Value, CultureInfo.InvariantCulture);
                        }
                        catch (FormatException)
                        {
                            throw;
                        }
                        catch (OverflowException)
                        {
                            throw;
                        }
                    } break;
            }
            // A DotNetType value with no case above leaves the result at 0.
            return result;
        }

        /// <summary>
        /// Converts double to string with specified precision
        /// Check if value is too large - scientific UX expected
        /// </summary>
        /// <param name="source"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public static string DoubleToString(double source, int presicion)
        {
            // Magnitudes strictly above 1e10 switch to exponent form in the invariant culture,
            // e.g. 2.5e10 becomes "2.500000E+010". This check takes priority over precision, and
            // exactly 1e10 stays in the normal branch.
            if (source > 1e+10 || source < -1e+10)
                return source.ToString("E", CultureInfo.InvariantCulture);
            else if (presicion > 0)
            {

                // Positive precision rounds to that many decimals with a fixed pattern, e.g.
                // 3.14159 with precision 2 gives "3.14". No culture is passed, so the current
                // culture's decimal separator appears.
                return source.ToString(GetFormatString(presicion));
            }
            // Precision 0 or below uses default invariant formatting, e.g. 0.1 gives "0.1".
            return source.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts float to string with specified precision
        /// </summary>
        /// <param name="source"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public static string FloatToString(float source, int presicion)
        {
            // Same rules as DoubleToString; the float is widened to double for the 1e10
            // comparison.
            if (source > 1e+10 || source < -1e+10)
                return source.ToString("E", CultureInfo.InvariantCulture);
            else if (presicion > 0)
            {
                return source.ToString(GetFormatString(presicion));
            }
            return source.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Constructs a format string from precision value
        /// </summary>
        /// <param name="_precision"></param>
        /// <returns></returns>
        public static string GetFormatString(int _precision)
        {
            // Builds a custom pattern with one '0' per decimal place, e.g. 3 gives "0.000", which
            // also forces trailing zeros, so 1.5 prints as "1.500". Both callers only pass
            // positive precision.
            string result = "0.";
            for (int i = 0; i < _precision; i++)
            {
                result += "0";
            }
            return result;
        }
    }
}
