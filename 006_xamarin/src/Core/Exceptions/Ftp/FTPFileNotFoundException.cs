namespace QuavaRel.DiagnosticApp.Android.Common.Services.Ftp.Exceptions
{
    public class FTPFileNotFoundException : FTPFileLoadException
    {
        public FTPFileNotFoundException(string message) : base(message)
        {
        }
    }
}
