/*
 * Constants for the diagnostic app: remote file paths, default ports for the menu, action-protocol
 * and FTP connections, the two supported cultures and one socket error code.
 */
using System.Globalization;

namespace QuavaRel.DiagnosticApp.CoreShared
{
    internal class Defines
    {
        public const string EXT_XML = "xml";
        public const string LAYOUT_FILE = @"/Mobile/Layout.xml";
        public const string OS_PRP_FILE = @"/Log/OS.PRP";

        public const int DEFAULT_MENU_PORT = 8080;
        public const int DEFAULT_ACTION_PROTOCOL_PORT = 8081;
        public const int DEFAULT_FTP_PORT = 21;

        /// <summary>
        /// TranslationUtils treats this culture as the native language; other cultures get
        /// localized file names.
        /// </summary>
        public static CultureInfo CultureInfo = new CultureInfo("en-US");
        public static CultureInfo CultureInfoChinese = new CultureInfo("zh-CN");

        #region SocketError
        public static int ERR_NETWORK_IS_UNREACHABLE = 0x2743; // SocketError.NetworkIsUnreachable;
        #endregion
    }
}
