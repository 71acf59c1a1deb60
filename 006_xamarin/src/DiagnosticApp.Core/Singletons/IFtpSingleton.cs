/*
 * Contracts for FTP-backed data. IFtpSingleton<T> exposes loading state, error text, fresh and
 * cached results, and GetData, which takes an ip, credentials and an IFtpSingletonResult<T> to
 * report to; IChartListUpdateCallback receives the chart lists together with loading flags and an
 * exception string.
 */
using System;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.Core.Services.Ftp;

namespace QuavaRel.DiagnosticApp.Core.Singletons
{
	public interface IChartListUpdateCallback
	{
		void UpdateList(System.Collections.Generic.List<QuavaRel.DiagnosticApp.Core.Services.Action.VarDbItem> ftpItems, 
			System.Collections.Generic.List<QuavaRel.DiagnosticApp.Core.Services.Action.VarDbItem> userItems, 
			System.Collections.Generic.List<QuavaRel.DiagnosticApp.Core.Services.Ftp.FtpChartHeaderData> headerData,
			System.Collections.Generic.List<QuavaRel.DiagnosticApp.Core.Services.Action.VarDbItem> flatList, 
			bool loading, 
			bool justFinishedLoading, 
			bool thesame, 
			string exception);
	}

	/// <summary>
	/// This interface has no access modifier, so it is internal, unlike the public interfaces
	/// beside it.
	/// </summary>
	interface IFtpSingleton<T>
	{
		ISpecificFtpService<T> SpecificFtpService { get; }
		bool IsLoading { get; }
		bool IsDownloadedDataEqualToCached { get; }
		string ErrorMessage { get; }
		T Result { get; }
		T CachedResult { get; }

		void GetData(string ip, string ftpName, string ftpPassword, IFtpSingletonResult<T> result);


		void Clear();
	}

	/// <summary>
	/// The theSame and wrongCredentionals flags here use the same names as the flags of Succeeded
	/// and Failed in IFtpDownloadResult.
	/// </summary>
	public interface IFtpSingletonResult<T>
	{
		void SetIsDownloading(T cachedData);
		void SetDownloadedData(T data, bool justFinished, bool theSame);
		void DownloadingOrParsingException(string exception, bool justFinished, bool wrongCredentionals);
	}
}
