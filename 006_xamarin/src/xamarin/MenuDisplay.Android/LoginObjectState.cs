/*
 * Login state of a login object: disconnected, connecting or logged in.
 */
namespace QuavaRel.DiagnosticApp.Android
{
    public enum LoginObjectState
    {
        Disconnected,
        Connecting,
        LoggedIn,
    }
}
