namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Original application constants
    /// </summary>
    public static class ConstantApp
    {
        /// <summary>
        /// Maximal connections at the same time
        /// </summary>
        public const int MaxLines = 11;

        /// <summary>
        /// Maximal time of socket connection
        /// </summary>
        public const int ConnectionTimeout = 60000;

        /// <summary>
        /// Name of the save file with user accounts
        /// </summary>
        public const string AccountInfoFilePath = "AccInfo";

        /// <summary>
        /// Name of the file wich contains all IP connection
        /// </summary>
        public const string IPFilePath = "IPInfo";

        /// <summary>
        /// Name of the file for history of device type, ip, user name
        /// </summary>
        public const string DropDownListFilePath = "DropdownListInfo";

        /// <summary>
        /// Log file name
        /// </summary>
        public const string LogFilePath = "CaldazaLog.txt";

        /// <summary>
        /// Teg identifier of all fragment
        /// </summary>
        public const string FragmentTag = "Frag";

        /// <summary>
        /// Teg identifier of lost fragment
        /// </summary>
        public const string FragmentLostTag = "lost";

        /// <summary>
        /// Label header for menuPage
        /// </summary>
        public const string MainPageHeader = "MAIN MENU";

        /// <summary>
        /// Default DrenNumber value for trend view graphic
        /// </summary>
        public const int TrentViewPoints = 20;

        /// <summary>
        /// Trend view update interval
        /// </summary>
        public const int TrendViewUpdateInreval = 1000;


    }
}
