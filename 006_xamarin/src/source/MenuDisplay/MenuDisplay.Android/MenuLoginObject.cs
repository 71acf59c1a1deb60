using QuavaRel.MenuProtocol.Interfaces;
using QuavaRel.MenuProtocol.Threading;

using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.Core.Services.Menu;
using QuavaRel.MenuProtocol.BL.Model;
using QuavaRel.MenuProtocol.EventArgs;

namespace QuavaRel.DiagnosticApp.Android {
    /// <summary>
    /// Login of the menu panels (one session a panel) for the Menu tab
    /// </summary>
    public class MenuLoginObject : ILoginObject, ILoginAccountCallback {
        private IStateChanged _callback;
        private int _connectionsNumber = 1;

        public MenuLoginObject(IStateChanged callback)
        {
            _callback = callback;

            State = LoginObjectState.Disconnected;

            for (int i = 0; i < MenuService.MaxPanelNumber; i++)
                MenuService.Instance.GetModel(i).RefreshModel += RefreshHandler;
        }

        public void Login(bool reconnect)
        {
            if (reconnect && string.IsNullOrEmpty(ProfileManager.Instance.ActiveProfile.MenuName))
                return;

            ErrorMessage = null;

            UpdateState(false);

            if (State == LoginObjectState.LoggedIn)
                return;

            UpdateState(LoginObjectState.Connecting, false);

            LoginPanels();
        }

        private void LoginPanels()
        {
            for (int i = 0; i < _connectionsNumber; i++)
            {
                var state = MenuService.Instance.GetModel(i).State;
                if (state != DataModel.PanelState.LoggedIn && state != DataModel.PanelState.Connecting)
                    MenuService.Instance.Login(i, this, AppContext.CurrentCultureInfo);
            }
        }

        public void Logout()
        {
            MenuService.Instance.LogOutAll();

            UpdateState(LoginObjectState.Disconnected, false);
        }

        public void Result(ResultEnum x, string msg)
        {
            if (x == ResultEnum.Failed)
            {
                ErrorMessage = msg;
                MenuService.Instance.LogOutAll();
                UpdateState(LoginObjectState.Disconnected, false);
            }
            else
            {
                UpdateState(true);
            }
        }

        private void RefreshHandler(object sender, AppDataEventArgs args)
        {
            if (args.EventType == ModelEventType.ConnectionLost && State == LoginObjectState.LoggedIn)
            {
                ErrorMessage = args.Message;
                UpdateState(LoginObjectState.Disconnected, true);
            }
        }

        public string ErrorMessage { get; set; }

        public DiagnosticTabType TabType { get; set; }

        public LoginObjectState State { get; private set; }

        public void SetConnectionsNumber(int number, bool sendCallback)
        {
            int old = _connectionsNumber;
            _connectionsNumber = number;

            // A closed panel ends its session
            for (int i = number; i < MenuService.MaxPanelNumber; i++)
                MenuService.Instance.LogOut(i);

            // A panel opened while logged in or logging in gets its own session
            if (number > old && State != LoginObjectState.Disconnected)
            {
                UpdateState(LoginObjectState.Connecting, false);
                LoginPanels();
            }
            // A closed panel that was still logging in leaves the state to the open ones
            else if (number < old && State == LoginObjectState.Connecting)
                UpdateState(sendCallback);
        }

        public void UpdateState(bool sendCallback)
        {
            var loggedIn = 0;
            var connecting = false;
            for (int i = 0; i < _connectionsNumber; i++)
            {
                var state = MenuService.Instance.GetModel(i).State;
                if (state == DataModel.PanelState.LoggedIn)
                    loggedIn++;
                else if (state == DataModel.PanelState.Connecting || state == DataModel.PanelState.Connected)
                    connecting = true;
            }

            if (loggedIn == _connectionsNumber)
                State = LoginObjectState.LoggedIn;
            else if (connecting)
                State = LoginObjectState.Connecting;
            else
                State = LoginObjectState.Disconnected;

            if (sendCallback)
                _callback.StateChanged(State, false, ErrorMessage);
        }

        private void UpdateState(LoginObjectState state, bool relogin)
        {
            State = state;
            _callback.StateChanged(State, relogin, ErrorMessage);
        }
    }
}
