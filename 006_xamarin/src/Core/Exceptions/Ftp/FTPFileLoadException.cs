using System;

namespace QuavaRel.DiagnosticApp.Android.Common.Services.Ftp.Exceptions
{
    /// <summary>
    /// Base of the errors raised while loading a file from the controller's FTP server.
    /// </summary>
    public class FTPFileLoadException : Exception
    {
        public FTPFileLoadException(string message) : base(message)
        {
        }
    }
}
