/*
 * Adapts the shared action protocol connection to the login-object contract. It registers itself
 * as the protocol's connection callback, keeps its own State and ErrorMessage, and forwards every
 * state change to the IStateChanged callback given at construction. Login starts a protocol login
 * through ActionService, and the protocol callbacks for success, failure and lost connection move
 * State and send a notification. A lost connection is reported with the relogin flag set, so the
 * receiver can call Login(true) again.
 */
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.ActionProtocol.BL;
using QuavaRel.ActionProtocol.Callback;

namespace QuavaRel.DiagnosticApp.Android {
    public class ActionLoginObject : ILoginObject, IConnectionCallback, ILoginCallback {
        private IStateChanged _callback;

        /// <summary>
        /// The initial Disconnected state is set directly, so construction sends no notification to
        /// the callback.
        /// </summary>
        public ActionLoginObject(IStateChanged callback)
        {
            _callback = callback;

            State = LoginObjectState.Disconnected;
            ActionService.Instance.ActionProtocol.SetConnectionCallback(this);
        }

        public void LoginSucceeded()
        {
            UpdateState(LoginObjectState.LoggedIn);
        }

        public void FailedConnectToController(string message)
        {
            ErrorMessage = message;
            UpdateState(LoginObjectState.Disconnected);
        }

        public void LoginFailed(string message)
        {
            ErrorMessage = message;
            UpdateState(LoginObjectState.Disconnected);
        }

        /// <summary>
        /// With reconnect set and no action login stored in the active profile, this returns
        /// without touching State or notifying, so an automatic re-login is skipped when there are
        /// no credentials.
        /// </summary>
        public void Login(bool reconnect)
        {
            if (reconnect && string.IsNullOrEmpty(ProfileManager.Instance.ActiveProfile.ActionLogin))
                return;

            ErrorMessage = null;

            // Syncs State with the protocol's real state first, which also notifies the callback,
            // so a login that has already completed is detected and not started again.
            UpdateState(false);

            if (State == LoginObjectState.LoggedIn)
                return;

            // The Connecting notification goes out before the login request is made.
            UpdateState(LoginObjectState.Connecting);

            ActionService.Instance.LoginAction(this);
            ActionService.Instance.SetChartInterval(ChartPreferncesSingleton.Instance.Timeout);
        }

        public LoginObjectState State { get; private set; }

        public void SetConnectionsNumber(int number, bool sendCallback)
        {
        }

        public string ErrorMessage { get; set; }

        public void Disconnect()
        {
            UpdateState(LoginObjectState.Disconnected);
            ActionService.Instance.LogoutAction();
        }

        public void Logout()
        {
            ActionService.Instance.LogoutAction();

            UpdateState(LoginObjectState.Disconnected);
        }

        public DiagnosticTabType TabType { get; set; }

        /// <summary>
        /// Only this path sets the relogin flag. The message argument is not stored, so
        /// ErrorMessage keeps its previous value.
        /// </summary>
        public void ConnectionLost(string message)
        {
            UpdateState(LoginObjectState.Disconnected, true);
        }

        /// <summary>
        /// Maps the protocol's connection state onto State, and any protocol state other than the
        /// three listed leaves State as it was. The callback is notified every time, with the
        /// relogin flag false.
        /// </summary>
        public void UpdateState(bool sendCallback)
        {
            switch (ActionService.Instance.ActionProtocol.CurrentState)
            {
                case ActionProtocolConnectionState.LoggedIn:
                    State = LoginObjectState.LoggedIn;
                    break;
                case ActionProtocolConnectionState.LoggingIn:
                    State = LoginObjectState.Connecting;
                    break;
                case ActionProtocolConnectionState.NotConnected:
                    State = LoginObjectState.Disconnected;
                    break;
            }

            _callback.StateChanged(State, false, ErrorMessage);
        }

        private void UpdateState(LoginObjectState state)
        {
            State = state;
            _callback.StateChanged(State, false, ErrorMessage);
        }

        private void UpdateState(LoginObjectState state, bool relogin)
        {
            State = state;
            _callback.StateChanged(State, relogin, ErrorMessage);
        }
    }
}
