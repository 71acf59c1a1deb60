/*
 * Holds the two translated strings for the network-error screen, the error title and the Try Again
 * label, each with an English default passed to GetTranslation. Both are set once in the
 * constructor.
 */
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Settings;

namespace GALSAZA.Core.ViewModel
{
    public class NetworkErrorViewModel : BaseViewModel
    {
        #region Fields

        private string _networkError;
        private string _tryAgain;

        #endregion Fields

        #region Constructor

        public NetworkErrorViewModel()
        {
            // Uses the same "Network Error" key that LoginViewModel uses for its connection
            // errors.
            NetworkError = LocalSettings.GetTranslation("Network Error", "Network Error");
            TryAgain = LocalSettings.GetTranslation("TryAgain", "Try Again");
        }

        #endregion Constructor

        #region Porperties

        public string NetworkError
        {
            get { return _networkError; }
            set
            {
                _networkError = value;
                RaisePropertyChanged(() => NetworkError);
            }
        }

        public string TryAgain
        {
            get { return _tryAgain; }
            set
            {
                _tryAgain = value;
                RaisePropertyChanged(() => TryAgain);
            }
        }

        #endregion Porperties
    }
}
