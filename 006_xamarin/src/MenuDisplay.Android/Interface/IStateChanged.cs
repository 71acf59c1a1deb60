/*
 * Receives the new login state, whether it is a relogin, and a message.
 */
namespace QuavaRel.DiagnosticApp.Android
{
    public interface IStateChanged
    {
        void StateChanged(LoginObjectState newState, bool relogin, string message);
    }
}
