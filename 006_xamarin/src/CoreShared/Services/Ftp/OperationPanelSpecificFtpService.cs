/*
 * Supplies the operation-panel layout to FtpFileService: a layout XML file at a fixed FTP path
 * and, for cultures other than the default, a translation file. ProcessString parses each
 * downloaded text into the matching XDocument field. GetLoadedData then translates the layout in
 * place, stores it in the database cache, parses it and merges the fixed-panel controls.
 * GetCachedData builds the same kind of result from the cached XML. The merge overlays controls
 * from the server onto locally bundled default controls, which the constructor loads for each
 * supported fixed-panel type.
 */
using System.Globalization;
using System.Xml.Linq;
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using QuavaRel.DiagnosticApp.Core.Singletons;
using QuavaRel.DiagnosticApp.CoreShared;
using QuavaRel.DiagnosticApp.CoreShared.Translation;
using QuavaRel.StandardLib.Utils;

namespace QuavaRel.DiagnosticApp.Core.Services.Ftp
{
    internal class OperationPanelSpecificFtpService : ISpecificFtpService<OperationPanelXmlResult>
    {
        /// <summary>
        /// Fixed-panel type values run from 1 to this count; type 0 means no fixed panel.
        /// </summary>
        public const int NumberOfSupportedPanelsTypes = 1;
        /// <summary>
        /// Bundled default controls for each panel type, where the array index is the panel type
        /// minus 1.
        /// </summary>
        private ControlItem[][] _localItemseForMergingForDifferentPanelTypes;
        private string _fileAlias;
        private XDocument _layoutFile;
        private XDocument _translationFile;
        private string _layoutString;

        public OperationPanelSpecificFtpService(string fileAlias)
        {
            _fileAlias = fileAlias;
            _localItemseForMergingForDifferentPanelTypes = new ControlItem[NumberOfSupportedPanelsTypes][];
            for (int i = 0; i < NumberOfSupportedPanelsTypes; i++)
            {
                // Loads bundled files named "OperationPanelStandartControlsType" plus a number
                // from 1 upward. With a count of 1, only the Type1 file is read. A missing or
                // malformed file makes construction fail.
                var xDocument = XDocument.Parse(CommonSingleton.Instance.CommonInterface.GetFile
                    ("OperationPanelStandartControlsType" + (i + 1), "xml"));
                _localItemseForMergingForDifferentPanelTypes[i] =
                    FtpFileParser.GetControls(xDocument.Root.Descendants(), false);
            }
        }
        public int Timeout
        {
            get
            {
                // Fixed value read by FtpFileService's constructor as its timeout.
                return 15000;
            }
        }

        public string MainFileLocation
        {
            get
            {
                return "/APPLETS/Mobile/Layout.xml";

            }
        }

        /// <summary>
        /// Always null, so FtpFileService always takes the main-plus-additional path for this
        /// service.
        /// </summary>
        public string GetTranslatedFileLocation(CultureInfo cultureInfo)
        {
            // Not needed
            return null;
        }

        public string GetAdditionalFileLocaiton(CultureInfo cultureInfo)
        {
            // The default culture needs no translation, so only the layout is downloaded. Any
            // other culture gets a translation file name derived from the layout path.
            if (cultureInfo.Equals(Defines.CultureInfo))
            {
                return null;
            }
            else
            {
                return TranslationUtils.GetLanguageFilename(MainFileLocation, cultureInfo, false, false);
            }
        }

        public void ProcessString(string path, CultureInfo cultureInfo, string ip, string data, string fileAlias)
        {
            if (path == MainFileLocation)
            {
                XDocument xDocument = null;
                try
                {
                    xDocument = XDocument.Parse(data);
                    _layoutString = data;
                }
                catch (System.Exception)
                {
                    throw;
                }
                _layoutFile = xDocument;
            }
            // Recomputes the translation path from cultureInfo, so the same culture used for the
            // download must be passed here or the file is not recognised.
            if (path == GetAdditionalFileLocaiton(cultureInfo))
            {
                XDocument xDocument = XDocument.Parse(data);
                _translationFile = xDocument;
            }
        }

        /// <summary>
        /// Returns null when there is no cache entry, no cached layout, or the cached layout does
        /// not parse. Otherwise the fixed controls are merged, as for freshly loaded data.
        /// </summary>
        public OperationPanelXmlResult GetCachedData(string ip)
        {
            var cachedtData = DatabaseManager.GetCachedFtpData(ip);
            if (cachedtData == null || cachedtData.LayoutXml == null)
            {
                return null;
            }
            else
            {
                OperationPanelXmlResult Result;
                try
                {
                    Result = FtpFileParser.ParseOperationPanelFile(XDocument.Parse(cachedtData.LayoutXml));
                }
                catch (System.Exception)
                {
                    return null;
                }
                MergeFixedControls(Result.Layout, (int)Result.Header.TypeOfFixedPanel);
                
                return Result;
            }
        }

        //Может вернуть null
        public OperationPanelXmlResult GetLoadedData(string ip)
        {
            // Null until ProcessString has accepted the main layout.
            if (_layoutFile == null)
            {
                return null;
            }
            // The cache is read before the new layout is written, so the comparison below is made
            // against the previously stored version.
            var cachedtData = DatabaseManager.GetCachedFtpData(ip);
            if (_translationFile != null)
            {
                // The translation is applied to _layoutFile in place, so the text that is stored
                // and compared is the translated layout.
                LocalizationUtils.TranslateFile(_layoutFile.Root, _translationFile.Root);
            }
            OperationPanelXmlResult Result;
            string layout = _layoutFile.ToString();
            if (_layoutString != null)
            {
                DatabaseManager.SetLayoutXmlData(ip, layout);
            }
            Result = FtpFileParser.ParseOperationPanelFile(_layoutFile);
            MergeFixedControls(Result.Layout, (int)Result.Header.TypeOfFixedPanel);
            // True only if a cache entry existed and its layout text matches the new, translated
            // text exactly.
            Result.IsEqualToCached = cachedtData != null && layout == cachedtData.LayoutXml;
            return Result;
        }

        /// <summary>
        /// Panel type 0 means nothing to merge. The result keeps the bundled controls' order and
        /// count. A server control replaces the bundled one with the same Id. Server controls with
        /// unknown Ids are dropped, and bundled controls without a match stay as they are. Example:
        /// bundled ids [A, B] and server ids [B, C] give [A, merged B].
        /// </summary>
        private void MergeFixedControls(LayoutItem layout, int panelType)
        {
            if (panelType == 0)
            {
                return;
            }
            ControlItem[] controls = new ControlItem[_localItemseForMergingForDifferentPanelTypes[panelType - 1].Length];
            int i = 0;
            foreach (var local in _localItemseForMergingForDifferentPanelTypes[panelType - 1])
            {
                var result = local;
                if (layout != null && layout.FixedPanel != null && layout.FixedPanel.ControlItems != null)
                {
                    foreach (var remote in layout.FixedPanel.ControlItems)
                    {
                        if (local.Id == remote.Id)
                        {
                            result = SetNewControlData(local, remote);
                            break;
                        }
                    }
                }
                controls[i] = result;
                i++;
            }
            layout.FixedPanel.ControlItems = controls;
        }

        /// <summary>
        /// Builds a new control without changing either input. Each server value wins when it is
        /// non-null, otherwise the bundled value is used. TypeOfControl always comes from the
        /// bundled control.
        /// </summary>
        private ControlItem SetNewControlData(ControlItem staticItem, ControlItem ftpItem)
        {
            var result = new ControlItem();
            result.Label = ftpItem.Label ?? staticItem.Label;
            result.MaxValue = ftpItem.MaxValue ?? staticItem.MaxValue;
            result.MaxValueVardb = ftpItem.MaxValueVardb ?? staticItem.MaxValueVardb;
            result.MinValue = ftpItem.MinValue ?? staticItem.MinValue;
            result.MinValueVardb = ftpItem.MinValueVardb ?? staticItem.MinValueVardb;
            result.RedZone = ftpItem.RedZone ?? staticItem.RedZone;
            result.RedZoneVardb = ftpItem.RedZoneVardb ?? staticItem.RedZoneVardb;
            result.Unit = ftpItem.Unit ?? staticItem.Unit;
            result.ValueAngle = ftpItem.ValueAngle ?? staticItem.ValueAngle;
            result.Vardb = ftpItem.Vardb ?? staticItem.Vardb;
            result.TypeOfControl = staticItem.TypeOfControl;
            return result;
        }
    }
}
