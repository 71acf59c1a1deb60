/*
 * Runs one FTP download for a device and keeps its state for the UI. GetData first loads the
 * cached result through the ISpecificFtpService and fires StateChanged with justLoaded false. It
 * then races the FtpFileService download against TimeoutMs, stores either Result or the Exception
 * and its message, and calls LoadingFinished. Subclasses hook in through CachedResultLoaded and
 * LoadingFinished. Close cancels the shared token and disposes the service.
 */
using QuavaRel.DiagnosticApp.Core.Services.Ftp;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.CoreShared.Singletons;
using System;
using System.Threading.Tasks;
using QuavaRel.DiagnosticApp.Android.Common.Services.Ftp.Exceptions;
using System.IO;
using System.Threading;
using System.Globalization;

namespace QuavaRel.DiagnosticApp.Core.Singletons
{
    public class FtpSessionInfo<T>
    {
        public const int TimeoutMs = 20000;

        public ISpecificFtpService<T> SpecificFtpService { get; private set; }

        public T CachedResult { get; private set; }

        public bool GetDataWasRequested { get; protected set; }

        public T Result { get; protected set; }

        public string ErrorMessage { get; set; }

        private string _fileAlias;
        public bool IsLoadingFailed
        {
            get
            {
                return Exception != null;
            }
        }

        public Exception Exception { get; private set; }

        public bool IsLoginException
        {
            get
            {
                return Exception != null && Exception is FTPCreadentionalsException;
            }
        }

        public bool IsLoading { get; protected set; }

        public bool IsDownloadedDataEqualToCached { get; set; }

        public event EventHandler<SessionStateChangedEventArgs> StateChanged;

        public FtpFileService<T> _ftpService;

        private CancellationTokenSource _cts = new CancellationTokenSource();

        protected FtpSessionInfo(ISpecificFtpService<T> specificFtpService, string fileAlias)
        {
            _fileAlias = fileAlias;
            SpecificFtpService = specificFtpService;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it and learn the outcome only through
        /// the properties and the LoadingFinished hook. A second call does nothing, even after a
        /// failure.
        /// </summary>
        public virtual async void GetData(Profile profile, CultureInfo cultureInfo)
        {
            if (GetDataWasRequested)
            {
                return;
            }

            GetDataWasRequested = true;

            IsLoading = true;

            // The cache is read and reported synchronously, before the first await, so the UI can
            // show old data while the download runs.
            CachedResult = SpecificFtpService.GetCachedData(profile.Ip);
            CachedResultLoaded();

            OnStateChanged(false);

            _ftpService = new FtpFileService<T>(SpecificFtpService, _fileAlias);
            try
            {
                Task<T> task = _ftpService.GetData(profile.Ip, profile.FtpPort, profile.FtpLogin, profile.FtpPassword, cultureInfo, _cts.Token);
                _cts.Token.ThrowIfCancellationRequested();

                // On timeout the download task is abandoned rather than awaited, and the
                // translated "Timeout" message becomes the error. If Close has already cancelled
                // the token, the method instead leaves quietly.
                if (await Task.WhenAny(task, Task.Delay(TimeoutMs)) == task)
                {
                    Result = await task;
                }
                else
                {
                    Exception = new Exception(CommonSingleton.Instance.CommonInterface.Translate("Timeout"));
                    ErrorMessage = Exception.Message;
                    _cts.Token.ThrowIfCancellationRequested();
                }
            }
            catch (FileLoadException ex)
            {
                Exception = ex;
                ErrorMessage = ex.Message;
            }
            catch (OperationCanceledException)
            {
                // A cancelled session returns without clearing IsLoading or calling
                // LoadingFinished, so subclasses get no completion callback after Close.
                return;
            }
            catch (Exception ex)
            {
                Exception = ex;
                ErrorMessage = ex.Message;
            }

            IsLoading = false;

            LoadingFinished();
        }

        public virtual void CachedResultLoaded()
        {

        }

        public void Close()
        {
            // The token source is never recreated and GetDataWasRequested stays set, so a closed
            // session cannot load again.
            _cts.Cancel();
            if (_ftpService != null)
            {
                _ftpService.DisposeObjectiveC();
                _ftpService = null;
            }
        }

        public void OnStateChanged(bool justLoaded)
        {
            StateChanged?.Invoke(this, new SessionStateChangedEventArgs(this, justLoaded));
        }

        protected virtual void LoadingFinished()
        {

        }
    }

}
