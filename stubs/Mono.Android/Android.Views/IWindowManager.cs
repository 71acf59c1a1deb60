// Stand-in for Android.Views.IWindowManager.
using Android.Runtime;

namespace Android.Views
{
	public partial interface IWindowManager : IJavaObject
	{
		Display DefaultDisplay { get; }
	}
}
