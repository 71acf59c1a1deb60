/*
 * Holds the operation panel layout for the UI, building on FtpSessionInfo. The constructor parses
 * the bundled OperationPanel.xml into StandartPanel. CurrentResult falls back to StandartPanel
 * when the download fails or nothing else is loaded. LoadingFinished copies the download's
 * cache-equality flag and notifies listeners with justLoaded true.
 */
using QuavaRel.DiagnosticApp.Core.Services.Ftp;
using QuavaRel.DiagnosticApp.Core.Extenstions;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using System.Globalization;

namespace QuavaRel.DiagnosticApp.Core.Singletons
{
    /// <summary>
    /// Content for OperationsPanel fragment.
    /// Контроллируется трансляции и пересправлением панельки.
    /// </summary>
    public class OperationSessionInfo : FtpSessionInfo<OperationPanelXmlResult>, IObjectiveDisposable
    {
        public static string _fileAlias;

        /// <summary>
        /// The same translated alias, passed through FirstToLower, goes to both the specific
        /// service and the base session. A bundled file that fails to parse makes this constructor
        /// throw.
        /// </summary>
        public OperationSessionInfo() : base(new OperationPanelSpecificFtpService(CommonSingleton.Instance.CommonInterface.Translate("ControllerPanelLayout").FirstToLower()), CommonSingleton.Instance.CommonInterface.Translate("ControllerPanelLayout").FirstToLower())
        {   
            string standartPanelFileStr = CommonSingleton.Instance.CommonInterface.GetFile("OperationPanel", "xml");

            StandartPanel = FtpFileParser.ParseOperationPanelFile(System.Xml.Linq.XDocument.Parse(standartPanelFileStr));
        }

        public OperationPanelXmlResult StandartPanel { get; set; }

        public OperationPanelXmlResult CurrentResult
        {
            get
            {
                //На случий ошибки отображать документ по умолчанию вытащенный из ресурса.
                if (ErrorMessage != null)
                {
                    return StandartPanel;
                }

                // Any error message takes precedence over data. An unchanged download returns the
                // cached object marked as equal; otherwise the first non-null of Result,
                // CachedResult and StandartPanel is returned.
                if (Result != null && Result.IsEqualToCached)
                {
                    CachedResult.IsEqualToCached = true;
                    return CachedResult;
                }

                return Result ?? CachedResult ?? StandartPanel;
            }
        }

        //Задача: Поменять местами секции, обьектов вытянотых со стороннего источника.
        public void SwapSections(int i, int j)
        {
            // The swap happens in place on whichever object CurrentResult returns, so every holder
            // of that object sees it. Indices at or past the length are ignored.
            SectionItem[] arr = CurrentResult.Layout.UserItems.SectionItems;

            if (i >= arr.Length || j >= arr.Length)
            {
                return;
            }

            var temp = arr[i];
            arr[i] = arr[j];
            arr[j] = temp;
        }

        public void DisposeObjectiveC()
        {
            Close();
        }

        public override void GetData(Profile profile, CultureInfo cultureInfo)
        {
            base.GetData(profile, cultureInfo);
        }

        protected override void LoadingFinished()
        {
            base.LoadingFinished();

            if (Result != null)
            {
                // The flag is copied only when a download produced a Result, so after a failure it
                // keeps its earlier value.
                IsDownloadedDataEqualToCached = Result.IsEqualToCached;
            }

            OnStateChanged(true);
        }
    }
}
