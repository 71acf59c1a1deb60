/*
 * Asks for the IP to be updated.
 */
namespace QuavaRel.DiagnosticApp.Android
{
    public interface IIpUpdater
    {
        void UpdateIp();
    }
}
