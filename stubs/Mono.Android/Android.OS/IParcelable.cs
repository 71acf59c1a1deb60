// Stand-in for Android.OS.IParcelable.
namespace Android.OS
{
	public partial interface IParcelable : Android.Runtime.IJavaObject
	{
	}
}
