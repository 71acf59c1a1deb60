namespace QuavaRel.DiagnosticApp.Android.Common.Services.Ftp.Exceptions
{
    public class FTPCreadentionalsException : FTPFileLoadException
    {
        public FTPCreadentionalsException(string message) : base(message)
        {
        }
    }
}
