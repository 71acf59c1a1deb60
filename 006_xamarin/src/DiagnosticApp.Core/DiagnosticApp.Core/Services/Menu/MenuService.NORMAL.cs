/*
 * Routes menu-protocol calls from the app to one of MaxPanelNumber (2) Applet sessions, chosen by
 * panelID, through a single shared instance built by the static constructor. Login reads
 * connection details from ProfileManager's active profile and starts the session with a 30000 ms
 * timeout. The other methods forward clicks, value updates and logout to the same Applet, whose
 * Model GetModel exposes. panelID must be 0 or 1, since it indexes the Applet array directly.
 */
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.CoreShared;
using QuavaRel.MenuProtocol.BL;
using QuavaRel.MenuProtocol.Interfaces;
using System;
using System.Globalization;

namespace QuavaRel.DiagnosticApp.Core.Services.Menu
{
    public class MenuService
    {
        public const int MaxPanelNumber = 2;

        private static readonly MenuService instance;

        private static int _connectionTimeout;

        /// <summary>
        /// The private constructor creates one Applet per panel up front, and no entry is replaced
        /// afterwards.
        /// </summary>
        private Applet[] Applet = new Applet[MaxPanelNumber];

        static MenuService()
        {
            instance = new MenuService();
            _connectionTimeout = 30000;
        }

        private MenuService()
        {
            for (int i = 0; i < MaxPanelNumber; i++)
            {
                Applet[i] = new Applet();
            }
        }

        public static MenuService Instance
        {
            get
            {
                return instance;
            }
        }

        public QuavaRel.MenuProtocol.BL.Model.DataModel GetModel(int panelID)
        {
            return Applet[panelID].Model;
        }

        public void Login(int panelID, ILoginAccountCallback callback, CultureInfo currentCultureInfo)
        {


            // The type is fully qualified because the field named Applet would otherwise be
            // resolved here instead of the Applet type.
            MenuProtocol.BL.Applet.SetLoger(CommonSingleton.Instance.CommonInterface.MenuLoger);

            Profile profile = ProfileManager.Instance.ActiveProfile;

            string lang = null;
            // For every other culture lang stays null. The == operator on CultureInfo compares
            // references.
            if (currentCultureInfo == Defines.CultureInfoChinese)
            {
                lang = MenuProtocol.BL.Applet.ChineseLanguage;
            }

            // A missing or non-numeric MenuPort falls back to Defines.DEFAULT_MENU_PORT.
            if (!int.TryParse(profile.MenuPort, out int port))
            {
                port = Defines.DEFAULT_MENU_PORT;
            }

            // Null name, password and address are replaced by empty strings before they reach the
            // Applet.
            Applet[panelID].LogInAccount(
                profile.MenuName ?? string.Empty,
                profile.MenuPassword ?? string.Empty,
                profile.Ip ?? string.Empty,
                lang,
                port,
                profile.MenuActive,
                _connectionTimeout,
                callback);
        }

        public void LogOut(int panelID)
        {
            Applet[panelID].LogOut();
        }

        public void LogOutAll()
        {
            for (int i = 0; i < MaxPanelNumber; i++)
            {
                Applet[i].LogOut();
            }
        }

        public void OnMenuLineClick(int panelID, int lineNumber)
        {
            Applet[panelID].OnMenuLineClick(lineNumber);
        }

        public void OnMenuLineUpdateClick(int panelID, int lineNumber, string updateValue)
        {
            MenuProtocol.EventArgs.UpdateValueEventArgs eventArgs = new MenuProtocol.EventArgs.UpdateValueEventArgs();
            eventArgs.StringValue = updateValue;
            Applet[panelID].OnMenuLineUpdateClick(lineNumber, eventArgs);
        }

        public void OnButtonClick(int panelID, int lineNumber, MenuProtocol.BL.Model.ButtonData.ButtonType type)
        {
            Applet[panelID].OnButtonClick(lineNumber, type);
        }
    }
}
