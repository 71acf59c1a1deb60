/*
 * Failed sits in a non-generic base interface, so a caller can report an error without knowing T.
 */
namespace QuavaRel.DiagnosticApp.Core.Services.Ftp
{
	public interface IFtpDownloadResultNonGeneric
	{
		void Failed(string message, bool wrongCredentionals);
	}

	public interface IFtpDownloadResult<T> : IFtpDownloadResultNonGeneric
	{
		void Succeeded(T result, bool theSame);
	}
}
