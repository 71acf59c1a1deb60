using System.Globalization;

namespace QuavaRel.DiagnosticApp.Core.Services.Ftp
{
    // Specific service need to process set of files
    // And translate them
    public interface ISpecificFtpService<T>
    {
        // Time for connecting and reading info from server
        int Timeout { get; }

        // File on FTP for loading
        string MainFileLocation { get; }
        
        // Location of file containing translation for this file
        // null if not supported
        // When Additional file is not null, cultureInfo is not an english
        string GetTranslatedFileLocation(CultureInfo cultureInfo);

        // Location of file containing translation for main file
        // null if not supported
        string GetAdditionalFileLocaiton(CultureInfo cultureInfo);

        /// <summary>
        /// Called once per downloaded file, and the path tells which file it is. Exceptions thrown
        /// here reach the caller of FtpFileService, except in the parallel branch where only the
        /// main file's result is checked.
        /// </summary>
        void ProcessString(string path, CultureInfo cultureInfo, string ip, string data, string fileAlias);

        // Resolves cached data
        T GetCachedData(string ip);

        // Proccess and parses loaded file for main layout file
        // Returns null if loading was not successfull
        T GetLoadedData(string ip);
    }
}
