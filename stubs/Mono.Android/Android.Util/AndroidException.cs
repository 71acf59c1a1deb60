// Stand-in for Android.Util.AndroidException.
namespace Android.Util
{
	public partial class AndroidException : Java.Lang.Exception
	{
		public AndroidException ()
		{
		}

		public AndroidException (string message) : base (message)
		{
		}
	}
}
