// Stand-in for Android.Views.IViewParent: a view's parent.
using Android.Runtime;

namespace Android.Views
{
	public partial interface IViewParent : IJavaObject
	{
	}
}
