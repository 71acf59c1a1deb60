// Stand-in for AndroidX.Fragment.App.Fragment (androidx.fragment): the support fragment of the host, under its AndroidX name.
using Android.Runtime;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/Fragment", DoNotGenerateAcw = true)]
	public partial class Fragment : Android.Support.V4.App.Fragment
	{
		public Fragment ()
		{
		}
	}
}
