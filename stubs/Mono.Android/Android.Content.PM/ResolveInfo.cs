// Stand-in for Android.Content.PM.ResolveInfo.
namespace Android.Content.PM
{
	public partial class ResolveInfo : Java.Lang.Object
	{
	}
}
