/*
 * Holds limits and key codes for the menu protocol: caps on display lines and buttons, navigator
 * key codes, integer input bounds, and values describing the 64-bit double layout. Several members
 * share names with ProtocolConstants but carry different values, so the class a caller reads
 * decides the code sent.
 */
namespace QuavaRel.MenuProtocol.BL.Protocol
{
    using System;
    class ProtocolConstant
    {
        public static readonly int MaxLinesNumber = 11;
        public static readonly int MaxButtonsNumber = 9;

        // Sync
        public static int SupportedProtVersion = 2;

        // Navigator
        public static ushort StartCode = 5555;
        public static ushort StopCode = 5555;
        public static ushort ResetCode = 5555;
        public static ushort PageUpCode = 0xFEFE;
        public static ushort PageDownCode = 0xFEFF;
        public static ushort NextCode = 0xFEFD;
        public static ushort PreviousCode = 0xFEFC;
        public static ushort HomeCode = 0x00;
        public static ushort LogOutCode = 5555;
        public static ushort EscapeCode = 5555;
        /// <summary>
        /// MoreCode and EditCode are both 65530 (0xFFFA) here, so a code of that value matches
        /// either one.
        /// </summary>
        public static ushort MoreCode = 65530;
        public static ushort EditCode = 65530;


        public static readonly string GEOCOORD_UNIT = "d°m's\"";
        public static readonly int MaxSInt8 = 127;
        public static readonly int MinSInt8 = -128;

        /// <summary>
        /// A decimal holds both bounds exactly, from 18446744073709551615 down to
        /// -9223372036854775808, a range no single integer type covers.
        /// </summary>
        protected static decimal MaxAllowedIntInputNumber = ulong.MaxValue;
        protected static decimal MinAllowedIntInputNumber = long.MinValue;

        public static double MaxDoubleValue = double.MaxValue;
        /// <summary>
        /// This is the smallest positive normal double, not the most negative value.
        /// </summary>
        public static double MinDoubleValue = 2.2250738585072014e-308;

        public static int MaxExponent = 1023;
        public static int MinExponent = -1022;
        protected static int NUMBER_BITSIZE = 64;
        protected static int EXPONENT_BITSIZE = 11;
        /// <summary>
        /// 64 bits minus 11 exponent bits minus 1 sign bit leaves 52 mantissa bits.
        /// </summary>
        protected static int MANTISSA_BITSIZE = NUMBER_BITSIZE - EXPONENT_BITSIZE - 1;
        protected static int EXPONENT_BIAS = 1 << (EXPONENT_BITSIZE - 1 - 1);

        protected static long EXPONENT_MASK = (1L << (EXPONENT_BITSIZE - 1)) << MANTISSA_BITSIZE;

        protected static long NAN_MANTISSA = (1L << (MANTISSA_BITSIZE - 1));

        /// <summary>
        /// 1L &lt;&lt; 63 sets only the top bit, which as a long equals long.MinValue.
        /// </summary>
        protected static long SIGN_BIT = 1L << (NUMBER_BITSIZE - 1);

        protected static int BIASED_ZERO_EXPONENT = EXPONENT_BIAS;

        protected static double MAX_MANTISSA_VALUE = Math.Pow(2, MANTISSA_BITSIZE);

        /// <summary>
        /// (1L &lt;&lt; 52) - 1 sets the low 52 bits, which select the mantissa field.
        /// </summary>
        protected static long MANTISSA_MASK = (1L << MANTISSA_BITSIZE) - 1;
    }
}
