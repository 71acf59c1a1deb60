// Stand-in for AndroidX.Fragment.App.FragmentManager (androidx.fragment): the host's fragment manager under its AndroidX name.
using Android.Runtime;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/FragmentManager", DoNotGenerateAcw = true)]
	public partial class FragmentManager : Android.Support.V4.App.FragmentManager
	{
		internal FragmentManager (Android.Support.V4.App.FragmentActivity activity) : base (activity)
		{
		}
	}
}
