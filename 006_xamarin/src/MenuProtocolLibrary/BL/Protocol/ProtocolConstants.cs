/*
 * Defines the integer codes of the menu protocol: element types, message ids grouped by direction,
 * a client-info result code, and ushort key codes for yaw and navigation. The ids above the limits
 * are const, so their values are compiled into callers. The static fields below them can be
 * reassigned at runtime and change for every reader.
 */
namespace QuavaRel.MenuProtocol.BL.Protocol
{
    class ProtocolConstants
    {
        // Element types
        public const int MenuNull = 0;
        public const int MenuLink = 1;
        public const int MenuVarRo = 2;
        public const int MenuVarRw = 3;
        public const int MenuText = 4;
        public const int MenuLinkVarRo = 5;
        public const int MenuLinkVarRw = 6;

        // To client
        public const int ProtMenu = 1;
        public const int ProtServerUpdate = 2;
        public const int ProtButton = 3;
        public const int ProtLog = 4;
        public const int ProtGraf = 5;
        public const int ProtLinkButtonAcivated = 6;
        public const int ProtClientUpdate = 7;
        public const int ProtEditValues = 8;
        public const int ProtConfirmUpdate = 9;
        public const int ProtStatus = 10;
        public const int ProtHostInfo = 11;
        public const int ProtClientInfo = 12;

        // To Server
        public const int ProtLogin = 14;

        // ProtClientInfo
        public const int WrongAccount = 1;

        public static readonly int MaxLinesNumber = 11;
        public static readonly int MaxButtonsNumber = 9;

        // Sync
        public static int SupportedProtVersion = 2;

        /// <summary>
        /// Yaw codes sit at 0xF501 to 0xF504, apart from the 0xFEFC to 0xFEFF paging codes and the
        /// 0xFFxx control codes.
        /// </summary>
        public static ushort YawCw = 0xF502;
        public static ushort YawCcw = 0xF501;
        public static ushort YawBlock = 0xF503;
        public static ushort YawAuto = 0xF504;

        // Navigator
        public static ushort StartCode = 0xfffc;
        public static ushort StopCode = 0xfffb;
        public static ushort ResetCode = 0xfff9;
        public static ushort PageUpCode = 0xFEFE;
        public static ushort PageDownCode = 0xFEFF;
        public static ushort NextCode = 0xFEFD;
        public static ushort PreviousCode = 0xFEFC;
        public static ushort HomeCode = 0x00;
        public static ushort LogOutCode = 0xF002;
        public static ushort EscapeCode = 0xF003;
        public static ushort MoreCode = 65530;
        public static ushort EditCode = 0xFFFE;

    }
}
