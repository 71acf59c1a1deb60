/*
 * Supplies the chart-specific part of an FTP download: the remote file path, a 24000 ms timeout,
 * and how the downloaded text becomes FtpChartData. ProcessString only keeps the raw text.
 * GetLoadedData later parses that text with FtpFileParser.ParseVardbItems, stores it for the
 * device address through DatabaseManager.SetOsPrpData and sets TheSame when it matches the
 * previously stored copy. GetCachedData parses only the stored copy. GetLoadedData returns null
 * until ProcessString has run.
 */
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.Core.Exceptions;
using QuavaRel.DiagnosticApp.CoreShared.Translation;
using System;
using System.Collections.Generic;

namespace QuavaRel.DiagnosticApp.Core.Services.Ftp
{
    internal class ChartSpecificFtpService : ISpecificFtpService<FtpChartData>
    {
        public static string[] TranslatedFileLocations;

        private string _loadedData;

        private System.Globalization.CultureInfo _loadedDataCulture;

        public int Timeout => 24000;

        public string MainFileLocation => "/Log/OS.PRP";

        public string GetTranslatedFileLocation(System.Globalization.CultureInfo cultureInfo)
        {
            return TranslationUtils.GetLanguageFilename(MainFileLocation, cultureInfo, true, false);
        }

        public string GetAdditionalFileLocaiton(System.Globalization.CultureInfo cultureInfo)
        {
            return null;
        }

        public void ProcessString(string path, System.Globalization.CultureInfo cultureInfo, string ip, string data, string fileAlias)
        {
            _loadedData = data;
        }

        public FtpChartData GetCachedData(string ip)
        {
            FtpCachedData ftpCachedData = DatabaseManager.GetCachedFtpData(ip);

            FtpChartData cachedResult = null;
            if (ftpCachedData != null && ftpCachedData.OsPrp != null)
            {
                try
                {
                    // A stored copy that no longer parses is treated the same as having no cache,
                    // so null is returned.
                    cachedResult = FtpFileParser.ParseVardbItems(ftpCachedData.OsPrp, false);
                }
                catch (Exception) { }
            }

            return cachedResult;
        }

        public FtpChartData GetLoadedData(string ip)
        {
            if (_loadedData == null)
            {
                return null;
            }

            var result = FtpFileParser.ParseVardbItems(_loadedData, false);

            // The old copy is read before SetOsPrpData overwrites it, so TheSame compares against
            // the previous download. Parsing runs first, so text that fails to parse is never
            // stored.
            var cachedData = DatabaseManager.GetCachedFtpData(ip);

            DatabaseManager.SetOsPrpData(ip, _loadedData);

            result.TheSame = cachedData != null && _loadedData == cachedData.OsPrp;

            return result;
        }
    }

    public class FtpChartData
    {
        public List<Action.VarDbItem> Items { get; set; }

        public List<FtpChartHeaderData> HeaderDataList { get; set; }

        public bool TheSame { get; set; }
    }
}
