// Stand-in for AndroidX.Work.IOperation.
namespace AndroidX.Work
{
	public partial interface IOperation : Android.Runtime.IJavaObject
	{
	}
}
