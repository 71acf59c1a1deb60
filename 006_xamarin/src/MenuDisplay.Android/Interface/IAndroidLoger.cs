/*
 * Logging contract with info, error and fatal error levels.
 */
namespace QuavaRel.DiagnosticApp.Android
{
    public interface IAndroidLoger
    {
        void WriteInfo(string str);
        void WriteError(string str);
        void WriteFatalError(string str);
    }
}
