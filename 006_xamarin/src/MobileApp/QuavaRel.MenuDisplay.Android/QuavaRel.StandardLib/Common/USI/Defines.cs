/*
 * Shared constants: sentinel values for unset or invalid data, file extension names, key strings
 * for XML file headers and CVS-style C++ headers, and a shared text encoding and culture. Nothing
 * here is computed; other code reads these members directly. The encoding and culture are static
 * fields rather than constants, so any assignment to them changes the value seen by every reader.
 */
using System;
using System.Text;
using System.Globalization;

namespace QuavaRel.StandardLib.Common
{
    #region Class Defines
    public class Defines
    {
        #region Standard and default values
        public const int INVALID_ID = -1;
        public const long INVALID_VALUE = -1;
        public const Int16 INVALID_INDEX = -1;        //Used mainly on the niosII side
        #region Invalid defaults ----- These are defaults that mean the value was not initially set when set as such
        public const string INVALID_DEFAULT_STRING = "INVALID";
        /// <summary>
        /// Kept apart from INVALID_VALUE (-1), so code can tell a value that was never set from one
        /// that was explicitly marked invalid.
        /// </summary>
        public const int INVALID_DEFAULT_VALUE = -999999999;
        /// <summary>
        /// An unsigned 16-bit field cannot hold -1, so its sentinel is the largest value it can
        /// hold, 65535.
        /// </summary>
        public const UInt16 INVALID_DEFAULT_USHORT = 0xFFFF;
        #endregion
        #endregion End Standard and Default values

        #region File Extentions
        public const String EXT_MOD = "mod";
		public const String EXT_XML = "xml";
        #endregion
        
        #region XML Header strings
        public const String PEP_VERSION = "PEPTOOL version";
        public const String PEP_AUTHOR = "PEPTOOL author";
        public const String PEP_DATE = "PEPTOOL creation file date";
        public const String PEP_GENERATION_FILE_DATE = "PEPTOOL generation file date";
        public const String PEP_FILE_VERSION = "PEPTOOL file version";
        public const int PEP_FILE_VERSION_CLEARANCE_DEF = 102;//current
        public const int PEP_FILE_VERSION_DEF = 101;//previous
        public const int PEP_INVALID_FILE_VERSION_DEF = 100;
        public const String PEP_FILE_CRC = "PEPTOOL CRC";
        #endregion

        #region C++ Header file strings
        public const String CVS_DATE     = "Date";
        public const String CVS_AUTHOR   = "Author";
        public const String CVS_RCSFILE  = "RCSfile";
        public const String CVS_REVISION = "Revision";
        #endregion

        /// <summary>
        /// The two false arguments give UTF-8 with no byte order mark, and invalid bytes do not
        /// raise an exception.
        /// </summary>
        public static Encoding ENCODING =new UTF8Encoding(false, false);
        /// <summary>
        /// A fixed culture, so number and date text comes out the same whatever locale the device
        /// uses.
        /// </summary>
        public static CultureInfo CultureInfo = new CultureInfo("en-US");

        public const string CALDAZA_LOGO = "CaldazaLogo";
        public const string EMPTY_LOGO = "EmptyLogo";
    }
    #endregion End class Defines
}
