namespace QuavaRel.DiagnosticApp.Android.Common.Services.Ftp.Exceptions
{
    public class FTPConnectionException : FTPFileLoadException
    {
        public FTPConnectionException(string message) : base(message)
        {
        }
    }
}
