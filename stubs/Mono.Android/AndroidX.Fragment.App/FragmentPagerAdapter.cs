// Stand-in for AndroidX.Fragment.App.FragmentPagerAdapter (androidx.fragment): the pages of a ViewPager as fragments.
using Android.Runtime;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/FragmentPagerAdapter", DoNotGenerateAcw = true)]
	public abstract partial class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
	{
		public const int BehaviorSetUserVisibleHint = 0;
		public const int BehaviorResumeOnlyCurrentFragment = 1;

		protected FragmentPagerAdapter (FragmentManager fm)
		{
			Manager = fm;
		}

		protected FragmentPagerAdapter (FragmentManager fm, int behavior) : this (fm)
		{
		}

		internal FragmentManager Manager { get; }

		public abstract Android.Support.V4.App.Fragment GetItem (int position);
	}
}
