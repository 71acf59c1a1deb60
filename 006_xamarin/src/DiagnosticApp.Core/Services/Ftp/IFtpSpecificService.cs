/*
 * Settings for one kind of FTP file: a timeout, paths chosen by culture, ProcessString for a data
 * string, and per-ip data held both as a cached copy and as freshly loaded data.
 */
using System.Globalization;

namespace QuavaRel.DiagnosticApp.Core.Services.Ftp
{
	public interface ISpecificFtpService<T>
	{
		int Timeout { get; }
		string MainFileLocation { get; }

		string GetTranslatedFileLocation(CultureInfo cultureInfo);
		string GetAdditionalFileLocaiton(CultureInfo cultureInfo);

		void ProcessString(string path, CultureInfo cultureInfo, string ip, string data, string fileAlias);

		T GetCachedData(string ip);
		T GetLoadedData(string ip);
	}
}
