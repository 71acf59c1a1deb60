/*
 * Converts raw protocol values to and from readable forms. It decodes a 64-bit pattern into a
 * double using the sign, exponent and mantissa constants inherited from ProtocolConstant, and
 * computes powers of ten. It converts between coordinate text of the form D,MM'SS" and a packed
 * number whose integer part is degrees×100+minutes and whose fraction is seconds/60. It also
 * converts between dates and millisecond counts since 1970-01-01. All members are static and share
 * no state, so they can be called in any order.
 */
using System;
using System.Text;

using QuavaRel.MenuProtocol.BL.Protocol;

namespace QuavaRel.MenuProtocol.BL.Protocol
{
    class ValueTransformation : ProtocolConstant
    {
        /// <summary>
        /// Rebuilds a double from its bit pattern: the exponent field is shifted down past the
        /// mantissa bits and unbiased. A zero exponent field marks a denormal, which adds one to
        /// the exponent and drops the implicit leading 1 in the result formula.
        /// </summary>
        public static double LongBitsToDouble(long value)
        {
            int exponent = (int)((value & EXPONENT_MASK) >> MANTISSA_BITSIZE);
            int denormalFlag = exponent == 0 ? 1 : 0;
            exponent = exponent - EXPONENT_BIAS + denormalFlag;

            long mantissa = value & MANTISSA_MASK;
            int sign = (value & SIGN_BIT) != 0 ? -1 : 1;

            // An unbiased exponent of bias+1 is the reserved case: a nonzero mantissa gives NaN,
            // and a zero mantissa gives the class's min or max value instead of an infinity.
            if (exponent == EXPONENT_BIAS + 1)
            {
                if (mantissa != 0)
                {
                    return double.NaN;
                }
                else
                {
                    return sign < 0 ? MinDoubleValue : MaxDoubleValue;
                }
            }


            double result = sign * ((mantissa / MAX_MANTISSA_VALUE + (1 - denormalFlag)) * Math.Pow(2, exponent));

            return result;
        }

        /// <summary>
        /// Returns 10^expValue, e.g. 3 gives 1000.0; negative exponents are rejected.
        /// </summary>
        public static double CalculateExponent(int expValue)
        {
            if (expValue < 0)
            {
                throw new Exceptions.ControllerValueException("Wrong exponent value");
            }

            double exp = Math.Pow(10, expValue);

            return exp;
        }

        /// <summary>
        /// Parses "12,30'15\"" by splitting on the first comma and the first apostrophe. Seconds
        /// 15/60 = 0.25, rounded to precision, plus int.Parse("12"+"30") = 1230, gives 1230.25.
        /// </summary>
        public static decimal GeoCoordinateToNumber(string geoCoord, int precision)
        {
            decimal result = 0;
            try
            {
                int startPos = geoCoord.IndexOf(",");
                int endPos = geoCoord.IndexOf("'");
                string degreesStr = geoCoord.Substring(0, startPos);
                if (Math.Abs(int.Parse(degreesStr)) > 180)
                {
                    throw new Exception("The degrees value is out of allowed range [-180, 180]");
                }
                string minutesStr = geoCoord.Substring(startPos + 1, endPos - startPos - 1);
                if (int.Parse(minutesStr) > 59)
                {
                    throw new Exception("The minutes value is out of allowed range [0, 59]");
                }
                string secondsStr = geoCoord.Substring(endPos + 1, geoCoord.Length - endPos - 1).TrimEnd('"');
                if (int.Parse(secondsStr) > 59)
                {
                    throw new Exception("The seconds value is out of allowed range [0, 59]");
                }
                result = int.Parse(secondsStr);

                result = decimal.Divide(result, 60);
                result = Math.Round(result, precision);

                // Degrees and minutes are joined as text, so minutes must carry their leading zero
                // ("12,05" gives 1205). The sign comes only from the leading '-' on the string.
                int numberPart = int.Parse(degreesStr + minutesStr);
                result = decimal.Add(result, Math.Abs(numberPart));

                if (geoCoord[0] == '-')
                {
                    result = decimal.Multiply(result, decimal.MinusOne);
                }
            }
            catch (Exception)
            {
                // Every failure, including the range checks above, surfaces as a plain Exception
                // with no message.
                throw new Exception();
            }

            return result;
        }
        public static string DateFormat(long miliseconds, long caldazaOffset)
        {
            long fullMilSec = caldazaOffset + miliseconds;
            DateTime baseDate = new DateTime(1970, 1, 1, 0, 0, 0);

            DateTime targetTime = baseDate.AddMilliseconds(fullMilSec);
            // The slashes are quoted so the current culture's date separator is not substituted.
            string resultDate = targetTime.ToString("yyyy'/'MM'/'dd HH:mm:ss");

            return resultDate;
        }

        public static long TotalMiliseconds(DateTime dateTime)
        {
            DateTime baseDate = new DateTime(1970, 1, 1, 0, 0, 0);

            // The cast truncates any fraction of a millisecond, and the DateTime Kind is ignored
            // by the subtraction.
            return (long)(dateTime - baseDate).TotalMilliseconds;
        }

        /// <summary>
        /// Reverses GeoCoordinateToNumber: 1230.25 gives degrees 12, minutes 30, and seconds
        /// round(0.25×60) = 15, so the output is "12,30'15\"".
        /// </summary>
        public static string NumberToGeoCoordinate(double val)
        {
            int degrees = Math.Abs((int)(val / 100));
            int minutes = Math.Abs((int)(val % 100));
            int seconds = Math.Abs((int)Math.Round(((val - (int)val) * 60)));
            // Rounding can reach 60 seconds, which carries into minutes, and 60 minutes carries
            // into degrees.
            if (seconds == 60)
            {
                seconds = 0;
                minutes++;
            }
            if (minutes == 60)
            {
                minutes = 0;
                degrees++;
            }

            string degStr = degrees.ToString();
            // The sign is tested on val itself, so -0.5 still prints as "-0,00'30\"" even though
            // its degrees are zero.
            if (val < 0)
            {
                degStr = "-" + degStr;
            }

            string minStr = minutes.ToString();
            if (minutes < 10)
            {
                minStr = "0" + minStr;
            }

            string secStr = seconds.ToString();
            if (seconds < 10)
            {
                secStr = "0" + secStr;
            }

            return degStr + "," + minStr + "'" + secStr + "\"";
        }

        /// <summary>
        /// This is the same conversion in decimal arithmetic, so a fraction such as .25 has no
        /// binary rounding error before being multiplied by 60.
        /// </summary>
        public static string NumberToGeoCoord(decimal val)
        {
            int degrees = Math.Abs((int)(val / 100));
            int minutes = Math.Abs((int)(val % 100));
            int seconds = Math.Abs((int)Math.Round(((val - (int)val) * 60)));
            if (seconds == 60)
            {
                seconds = 0;
                minutes++;
            }
            if (minutes == 60)
            {
                minutes = 0;
                degrees++;
            }

            StringBuilder resultString = new StringBuilder();

            if (val < 0)
            {
                resultString.Append('-');
            }
            resultString.Append(degrees.ToString());
            resultString.Append(',');

            if (minutes < 10)
            {
                resultString.Append('0');
            }
            resultString.Append(minutes.ToString());

            resultString.Append("\'");

            if (seconds < 10)
            {
                resultString.Append('0');
            }
            resultString.Append(seconds.ToString());

            resultString.Append('\"');

            return resultString.ToString();
        }
    }
}
