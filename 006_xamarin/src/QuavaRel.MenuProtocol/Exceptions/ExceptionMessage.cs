/*
 * Holds fixed error-message texts and builds out-of-range messages from the caller's
 * already-formatted strings.
 */
using System;
using System.Text;

namespace QuavaRel.MenuProtocol.Exceptions
{
    class ExceptionMessage
    {
        public const String WrongFormat = "Wrong format of value";
        public const String UnExpectedValueType = "Unexpected/Unsupported value type";
        public const String DateException = "Date must be greater than 1980/1/1";

        /// <summary>
        /// Joins the pieces in order; for value "12", min "0" and max "10" the result is "The value
        /// 12 is out of allowed range [0, 10]". A null argument appends nothing.
        /// </summary>
        public static string CreateOutOfRangeExceptionMessage(string value, string min, string max)
        {
            var sb = new StringBuilder();
            sb.Append("The value ").Append(value).Append(" is out of allowed range [").Append(min)
                .Append(", ").Append(max).Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Same wording as the ranged form but without bounds, for example "The value 12 is out of
        /// allowed range."
        /// </summary>
        public static string CreateOutOfRangeExceptionMessageWithoutRange(string value)
        {
            var sb = new StringBuilder();
            sb.Append("The value ").Append(value).Append(" is out of allowed range.");
            return sb.ToString();
        }
    }
}
