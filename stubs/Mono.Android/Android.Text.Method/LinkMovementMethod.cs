// Stand-in for Android.Text.Method.LinkMovementMethod.
namespace Android.Text.Method
{
	public partial class LinkMovementMethod : Java.Lang.Object, IMovementMethod
	{
		public static IMovementMethod Instance { get; } = new LinkMovementMethod ();
	}
}
