/*
 * Downloads a set of files over FTP and passes their text to an ISpecificFtpService, which parses
 * the files and builds the result of type T. LoadFiles first tries a translated file. If there is
 * none, or it is not found, it loads the main file, together with an additional file when the
 * specific service names one. Each download opens its own connection in LoadFile. The specific
 * service collects what ProcessString receives, and its GetLoadedData becomes the returned value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuavaRel.DiagnosticApp.Android.Common.Services.Ftp.Exceptions;
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.Core.FTPConnection;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using QuavaRel.DiagnosticApp.Core.Singletons;
using QuavaRel.DiagnosticApp.Core.Services.Ftp.Extensions;
using QuavaRel.StandardLib.Utils;
using QuavaRel.DiagnosticApp.CoreShared.Translation;
using QuavaRel.DiagnosticApp.CoreShared;
using QuavaRel.DiagnosticApp.CoreShared.Utils;

namespace QuavaRel.DiagnosticApp.Core.Services.Ftp
{
    public class FtpFileService<T>
    {
        private const string _start = "ftp://";
        /// <summary>
        /// Static, so each closed type FtpFileService&lt;T&gt; shares one value, and the most
        /// recent constructor for that T overwrites it.
        /// </summary>
        private static int _timeout;

        private ISpecificFtpService<T> _specificFtpService;
        private string _fileAlias;

        private string _messageTimeout;
        private string _messageParsing;
        private bool _firstCall = true;

        /// <summary>
        /// Both arguments are required; a null argument throws before any translation lookup. The
        /// constructor reads translated messages through CommonSingleton, so that singleton must be
        /// ready.
        /// </summary>
        public FtpFileService(ISpecificFtpService<T> specificFtpService, string fileAlias)
        {
            if (specificFtpService == null)
            {
                throw new NullReferenceException("specific service can't ber null");
            }
            if (fileAlias == null)
            {
                throw new NullReferenceException("fileAlias is null");
            }
            _fileAlias = fileAlias;
            _specificFtpService = specificFtpService;
            _messageTimeout = CommonSingleton.Instance.CommonInterface.Translate("Timeout");
            _messageParsing = CommonSingleton.Instance.CommonInterface.Translate("Timeout");
            _timeout = specificFtpService.Timeout;
        }

        public Task<T> GetData(string ip, string port, string name, string password, CultureInfo cultureInfo, CancellationToken token)
        {
            // An already-cancelled token throws OperationCanceledException before any connection
            // is made.
            token.ThrowIfCancellationRequested();
            if (!_firstCall)
            {
                throw new Exception("Only one result get be obtained from one fileservice instance");
            }
            _firstCall = true;
            return LoadFiles(ip, port, cultureInfo, name, password, token);
        }

        /// <summary>
        /// Drops the specific service. After this call the instance cannot load files.
        /// </summary>
        public void DisposeObjectiveC()
        {
            _specificFtpService = null;
        }

        private async Task<T> LoadFiles(string ip, string port, CultureInfo cultureInfo,
                                        string name, string password, CancellationToken token)
        {
            var translatedFileNotFound = false;
            // A null path means the service has no translated variant, and loading goes straight
            // to the main file.
            var translatedFilePath = _specificFtpService.GetTranslatedFileLocation(cultureInfo);
            if (translatedFilePath != null)
            {
                try
                {
                    var result = await LoadFile(ip, port, name, password, translatedFilePath, token);
                    _specificFtpService.ProcessString(translatedFilePath, cultureInfo, ip, result, _fileAlias);
                }
                catch (FTPFileNotFoundException)
                {
                    translatedFileNotFound = true;
                }
            }
            if (translatedFilePath == null || translatedFileNotFound)
            {
                var mainFilePath = _specificFtpService.MainFileLocation;
                // When this path is non-null, the file is downloaded alongside the main file and
                // processed after it.
                var additionalFilePath = _specificFtpService.GetAdditionalFileLocaiton(cultureInfo);
                if (additionalFilePath == null)
                {
                    try
                    {
                        string mainFile=null;
                        mainFile = await LoadFile(ip, port, name, password, mainFilePath, token);
                        _specificFtpService.ProcessString(mainFilePath, cultureInfo, ip, mainFile, _fileAlias);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else
                {
                    // Both downloads start before either is awaited, so they run concurrently.
                    var taskMainFile = LoadFile(ip, port, name, password, mainFilePath, token);
                    var taskAdditionalFile = LoadFile(ip, port, name, password, additionalFilePath, token);

                    try
                    {
                        // WhenAll waits for both tasks even if one fails. Its exception is ignored
                        // here, and each task's own status decides what happens next.
                        await Task.WhenAll(taskMainFile, taskAdditionalFile);
                    }
                    catch (Exception)
                    {
                    }

                    // The additional file is processed only if the main file succeeded, and a
                    // failed additional download is ignored. A main download that failed rethrows
                    // its first inner exception, without the AggregateException wrapper. A
                    // cancelled main download has no Exception, so GetLoadedData decides the
                    // result in that case.
                    if (taskMainFile.Status == TaskStatus.RanToCompletion && taskMainFile.Result != null)
                    {
                        _specificFtpService.ProcessString(mainFilePath, cultureInfo, ip, taskMainFile.Result, _fileAlias);
                        if (taskAdditionalFile.Status == TaskStatus.RanToCompletion && taskAdditionalFile.Result != null)
                        {
                            _specificFtpService.ProcessString(additionalFilePath, cultureInfo, ip, taskAdditionalFile.Result, _fileAlias);
                        }
                    }
                    else if (taskMainFile.Exception != null)
                    {
                        throw taskMainFile.Exception.InnerException;
                    }
                }
            }
            // Whatever the specific service built from the processed files, which may be null.
            return _specificFtpService.GetLoadedData(ip);
        }

        /// <summary>
        /// Opens a new connection for a single file. A port that does not parse, such as "21x" or
        /// null, falls back to the default FTP port.
        /// </summary>
        private async Task<string> LoadFile(string ip, string port, string name, string password, string path, CancellationToken token)
        {
            var connection = new FTPControllerConnection(_fileAlias);
            connection.Host = ip;
            int newPort;
            if (!int.TryParse(port, out newPort))
            {
                newPort = Defines.DEFAULT_FTP_PORT;
            }
            connection.Port = newPort;
            connection.UserName = name;
            connection.Password = password;
            try
            {
                // The download uses a token source linked to the caller's token, so cancelling the
                // caller also cancels the download.
                return await connection.Download(path, CancellationTokenSource.CreateLinkedTokenSource(token));
            }
            //Пробрасываем выше FileNoFound
            catch (FTPFileLoadException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FTPConnectionException(connection.GetConnectionFailedUnknownMessage(e.Message));
            }

        }
    }
}
