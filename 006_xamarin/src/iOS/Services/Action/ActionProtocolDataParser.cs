using System;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.Controller;
using QuavaRel.ActionProtocol.Controller.WP4000ValueObjects;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects;
using System.Globalization;

namespace QuavaRel.MenuDisplay.iOS.Services.Action
{
    /// <summary>
    /// Action protocol data parser.
    /// </summary>
    public static class ActionProtocolDataParser
    {
        #region Public static Methods
        /// <summary>
        /// Gets the numeric string from result item.
        /// </summary>
        /// <returns>The numeric string from result item.</returns>
        /// <param name="resultItem">Result item.</param>
        /// <param name="scaleValue">Set true if want to scale value.</param>
        public static string GetNumericStringFromResultItem(ResultItem resultItem, bool scaleValue = true)
        {
            // Returns null for results that are not Done or have a non-numeric value type. The
            // cast below throws if Result is not VariableObjectType1.
            bool numericValue;
            double numeric = GetNumericValue(resultItem, out numericValue, scaleValue, true);
            if (!numericValue)
            {
                return null;
            }

            // The value here has already been scaled and rounded to the item's precision.
            return DoubleToString(numeric, ((VariableObjectType1)resultItem.Result).Precision);
        }

        /// <summary>
        /// Gets the time string from result item.
        /// </summary>
        /// <returns>The time string, or null if the value is not a time.</returns>
        /// <param name="resultItem">Result item.</param>
        /// <param name="scaleValue">Set true if want to scale value.</param>
        public static string GetTimeStringFromResultItem(ResultItem resultItem, bool scaleValue = true)
        {
            // Time values are milliseconds added to the fixed base date below. For example, 1500
            // gives that date at 00:00:01.500.
            var valueObject = (VariableObjectType1)resultItem.Result;
            if (valueObject.ValueType == (int)ValueType1.Time)
            {
                long milliseconds = ((IVariableObjectValueGeneric<long>)valueObject.VariableObject).Value;
                var time = new DateTime(1980, 1, 1, 0, 0, 0, 0);
                time = time.AddMilliseconds(milliseconds);
                return time.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }

            return null;
        }

        /// <summary>
        /// Gets the numeric double from result item.
        /// </summary>
        /// <returns>The numeric double from result item.</returns>
        /// <param name="resultItem">Result item.</param>
        /// <param name="result">Result.</param>
        /// <param name="scaleValue">Set true if want to scale value.</param>
        public static double GetNumericDoubleFromResultItem(ResultItem resultItem, out bool result, bool scaleValue = true)
        {
            // Unlike the string getter, this applies no rounding. result is false for results that
            // are not Done or are non-numeric.
            return GetNumericValue(resultItem, out result, scaleValue);
        }

        /// <summary>
        /// Gets the string from result item if not possible to parse as double.
        /// </summary>
        /// <returns>The string from result item if not possible to parse as double.</returns>
        /// <param name="resultItem">Result item.</param>
        /// <param name="scaleValue">Set true if want to scale value.</param>
        public static string GetStringFromResultItem(ResultItem resultItem, bool scaleValue = true)
        {
            // Tried in order: time, then numeric, then string. Any other Done value throws.
            if (resultItem.ResultType != ResultType.Done)
            {
                return null;
            }

            string result;
            VariableObjectType1 var;
            // The as-cast avoids throwing here. The time getter itself casts directly.
            if ((var = resultItem.Result as VariableObjectType1) != null && var.ValueType == (int)ValueType1.Time)
            {
                result = GetTimeStringFromResultItem(resultItem, scaleValue);
            }
            else
            {
                result = GetNumericStringFromResultItem(resultItem, scaleValue);
            }

            if (result != null)
            {
                return result;
            }

            VariableObjectType1 valueObject = resultItem.Result as VariableObjectType1;

            if (valueObject != null && valueObject.VariableObject.DotNetRepresentationType == DotNetType.String)
            {
                return ((IVariableObjectValueGeneric<string>)valueObject.VariableObject).Value;
            }

            throw new Exception("Must be string");
        }

        /// <summary>
        /// Gets the precision.
        /// </summary>
        /// <returns>The precision.</returns>
        /// <param name="item">Item.</param>
        public static int GetPrecision(ResultItem item)
        {
            // -1 means no precision is available because the result is not Done.
            if (item.ResultType != ResultType.Done)
            {
                return -1;
            }

            return ((VariableObjectType1)item.Result).Precision;
        }

        /// <summary>
        /// Gets the format string by precision value.
        /// </summary>
        /// <returns>The format string.</returns>
        /// <param name="precision">Precision.</param>
        public static string GetFormatString(int precision)
        {
            // 0 or less gives an empty format, and above MaxPrecision gives exponent format "E".
            // For example, precision 3 gives "0.000".
            if (precision <= 0)
            {
                return String.Empty;
            }

            if (precision > MaxPrecision)
            {
                return "E";
            }

            return _formatStrings[precision];
        }

        /// <summary>
        /// Gets the unit by id.
        /// </summary>
        /// <returns>The unit.</returns>
        /// <param name="unitId">Unit id.</param>
        public static string GetUnit(int unitId)
        {
            // Unknown ids and 0 both give an empty string. Ids 20 and 41 both give "W".
            switch (unitId)
            {
                case 0:
                    return string.Empty;//"NULL";
                case 1:
                    return "Bar";       //"BAR";
                case 2:
                    return "mBar";      //"MBAR";
                case 3:
                    return "Bps";       //"BPS";
                case 4:
                    return "Sec";       //"SECONDS";
                case 5:
                    return "Min";       //"MINUTES";
                case 6:
                    return "Hour";      //"HOURS";
                case 7:
                    return "Day";       //"DAYS";
                case 8:
                    return "Month";     //"MONTHS";
                case 9:
                    return "Year";      //"YEARS";
                case 10:
                    return "dB";        //"DB";
                case 11:
                    return "°C";        //"DEGREES CELCIUS";
                case 12:
                    return "Hz";        //"HERTZ";
                case 13:
                    return "m";         //"METERS";
                case 14:
                    return "MPS";       //"METERS PER SEC";
                case 15:
                    return "RPM";       //"REVOLUTIONS PER MINUTE";
                case 16:
                    return "°";         //"DEGREES";
                case 17:
                    return "A";         //"AMPERE";
                case 18:
                    return "mA";        //"MILLIAMPERE";
                case 19:
                    return "V";         //"VOLTS";
                case 20:
                    return "W";          //"WATT";
                case 21:
                    return "kW";         //"KILOWATT";
                case 22:
                    return "MW";         //"MEGA WATT";
                case 23:
                    return "VA";         //"VOLT AMPERE";
                case 24:
                    return "KVA";        //"KILO VOLT AMPERE";
                case 25:
                    return "MVA";        //"MEGA VOLT AMPERE";
                case 26:
                    return "VAR";        //"VOLT AMPERE REACTIVE";
                case 27:
                    return "KVAR";       //"KILO VOLT AMPERE REACTIVE";
                case 28:
                    return "MVAR";       //"MEGA VOLT AMPERE REACTIVE";
                case 29:
                    return "WH";         //"WATT HOUR";
                case 30:
                    return "KWH";        //"KILO WATT HOUR";
                case 31:
                    return "MWH";        //"MEGA WATT HOUR";
                case 32:
                    return "VAH";        //"VOLT AMPERE HOUR";
                case 33:
                    return "KVAH";       //"KILO VOLT AMPERE HOUR";
                case 34:
                    return "MVAH";       //"MEGA VOLT AMPERE HOUR";
                case 35:
                    return "VARH";       //"VOLT AMPERE REACTIVE HOUR";
                case 36:
                    return "KVARH";      //"KILO VOLT AMPERE REACTIVE HOUR";
                case 37:
                    return "MVARH";      //"MEGA VOLT AMPERE REACTIVE HOUR";
                case 38:
                    return "Times";      //"TIMES";
                case 39:
                    return "Number";     //"NUMBER";
                case 40:
                    return "Gravity";    //"GRAVITY";
                case 41:
                    return "W";          //"WATTS";
                case 42:
                    return "VAS";        //"VOLT AMPERE SYMMETRIC";
                case 43:
                    return "VARS";       //"VOLT AMPERE REACTIVE SYMMETRIC";
                case 44:
                    return "OHM";        //"OHM";
                case 45:
                    return "DPS";        //"DEGREES PER SEC";
                case 46:
                    return "RPMPS";      //"REVOLUTIONS PER MINUTE PER SEC";
                case 47:
                    return "HEX";        //"HEXA DECIMAL";
                case 48:
                    return "BIN";        //"BINARY";
                case 49:
                    return "OCT";        //"OCTAL";
                case 50:
                    return "NM";         //"NEWTON METERS;
                case 51:
                    return "NMSEC";      //"NEWTON METERS PER SECONDS;
                case 52:
                    return "NMRPM";      //"NEWTON METERS PER RPM;
                case 53:
                    return "PCT";        //"PERCENT;
                case 54:
                    return "BYTES";      //"BYTES;
                case 55:
                    return "KBYTES";     //"KILOBYTES;
                case 56:
                    return "MBYTES";     //"MEGABYTES;
                case 57:
                    return "PA";        //"Pa";        
                case 58:
                    return "HPA";       //"HPa";
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region Public static fields
        /// <summary>
        /// The max precision.
        /// </summary>
        public static int MaxPrecision;

        /// <summary>
        /// The max number length.
        /// </summary>
        public static long MaxNumberLength = 12;
        #endregion

        #region Format strings
        /// <summary>
        /// The _format strings.
        /// </summary>
        public static string[] _formatStrings;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes static members of the <see cref="QuavaRel.MenuDisplay.iOS.Services.Action.ActionProtocolDataParser"/> class.
        /// </summary>
        static ActionProtocolDataParser()
        {
            // Builds "0.0", "0.00", up to eight zeros. Index 0 stays null; GetFormatString never
            // returns it.
            MaxPrecision = 8;
            _formatStrings = new string[MaxPrecision + 1];
            string precision = "0.";
            for (int i = 1; i < MaxPrecision + 1; ++i)
            {
                // Appending the int 0 to a string adds the character '0'.
                precision += 0;
                _formatStrings[i] = precision;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Gets the numeric value.
        /// </summary>
        /// <returns>The numeric value.</returns>
        /// <param name="resultItem">Result item.</param>
        /// <param name="numericValue">Numeric value.</param>
        /// <param name="scaleValue">Set true if want to scale value.</param>
        /// <param name="roundValue">Set true if want to round value.</param>
        private static double GetNumericValue(ResultItem resultItem, out bool numericValue, bool scaleValue,
                                              bool roundValue = false)
        {
            // numericValue is false for results that are not Done and for non-numeric types. For
            // non-numeric types, scaling still runs on 0.
            numericValue = false;
            if (resultItem.ResultType != ResultType.Done)
            {
                return 0;
            }

            numericValue = true;
            var valueObject = (VariableObjectType1)resultItem.Result;
            bool isFloat = false;
            double doubleValue = 0;

            switch (valueObject.VariableObject.DotNetRepresentationType)
            {
                case DotNetType.Byte:
                    doubleValue = ((IVariableObjectValueGeneric<byte>)valueObject.VariableObject).Value;
                    // Integers convert exactly only up to 2^53. Larger long or ulong values lose
                    // precision.
                    break;
                case DotNetType.Double:
                    isFloat = true;
                    doubleValue = ((IVariableObjectValueGeneric<double>)valueObject.VariableObject).Value;
                    break;
                case DotNetType.Int:
                    doubleValue = ((IVariableObjectValueGeneric<int>)valueObject.VariableObject).Value;
                    break;
                case DotNetType.Long:
                    doubleValue = ((IVariableObjectValueGeneric<long>)valueObject.VariableObject).Value;
                    break;
                case DotNetType.Float:
                    isFloat = true;
                    doubleValue = ((IVariableObjectValueGeneric<float>)valueObject.VariableObject).Value;
                    break;
                case DotNetType.Short:
                    doubleValue = ((IVariableObjectValueGeneric<short>)valueObject.VariableObject).Value;
                    break;
                case DotNetType.ULong:
                    doubleValue = ((IVariableObjectValueGeneric<ulong>)valueObject.VariableObject).Value;
                    break;
                default:
                    numericValue = false;
                    break;
            }

            if (scaleValue)
            {
                // Other scale types leave the value unchanged. For example, raw 1234 with
                // ExponentDivide and ScaleValue 2 gives 12.34. A ScaleValue of 0 with Divide gives
                // infinity or NaN rather than an exception.
                switch ((WP4000ScaleType)valueObject.ScaleType)
                {
                    case WP4000ScaleType.Divide:
                        doubleValue = doubleValue / valueObject.ScaleValue;
                        break;
                    case WP4000ScaleType.Multiply:
                        doubleValue = doubleValue * valueObject.ScaleValue;
                        break;
                    case WP4000ScaleType.ExponentDivide:
                        doubleValue = doubleValue / Math.Pow(10, valueObject.ScaleValue);
                        break;
                    case WP4000ScaleType.ExponentMultiply:
                        doubleValue = doubleValue * Math.Pow(10, valueObject.ScaleValue);
                        break;
                }

                // Rounding happens only together with scaling. Float values with precision 0 are
                // rounded to 3 decimals so their fractions are not lost.
                if (roundValue)
                {
                    var precision = valueObject.Precision;
                    if (isFloat && precision == 0)
                    {
                        precision = 3;
                    }
                    doubleValue = Round(doubleValue, precision);
                }
            }

            return doubleValue;
        }

        /// <summary>
        /// Doubles to string.
        /// </summary>
        /// <returns>The to string.</returns>
        /// <param name="source">Source.</param>
        /// <param name="presicion">Presicion.</param>
        private static string DoubleToString(double source, int presicion)
        {
            // Invariant culture always uses '.' as the decimal point. Text longer than 12
            // characters switches to two-decimal exponent form, so 1234567890.123 gives
            // "1.23E+009".
            string result = source.ToString(CultureInfo.InvariantCulture);
            if (result.Length > MaxNumberLength)
            {
                result = source.ToString("E2", CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// Rounds the value.
        /// </summary>
        /// <returns>The rounded value.</returns>
        /// <param name="value">Value.</param>
        /// <param name="precision">Precision.</param>
        private static double Round(double value, int precision)
        {
            // Negative precision rounds to tens, hundreds and so on. For example, precision -2 on
            // 1234 gives 12.34, then 12, then 1200.
            if (precision < 0)
            {
                int i = precision;
                for (; i < 0; ++i)
                {
                    value = value / 10;
                }
                // Math.Round defaults to banker's rounding, so 12.5 becomes 12.
                value = Math.Round(value, 0);
                for (; i != precision; --i)
                {
                    value = value * 10;
                }
            }
            else
            {
                // Math.Round throws ArgumentOutOfRangeException for precision above 15.
                value = Math.Round(value, precision);
            }

            return value;
        }

        #endregion

    }
}
