// Stand-in for the UMP FormError (a plain stand-in).
namespace Xamarin.Google.UserMesssagingPlatform
{
	public partial class FormError : Java.Lang.Object
	{
		public int ErrorCode { get; set; }
		public string Message { get; set; }
	}
}
