// Part of the stand-in for AndroidX.Fragment.App.FragmentManager: its fragments as AndroidX fragments.
using System.Collections.Generic;
using System.Linq;

namespace AndroidX.Fragment.App
{
	public partial class FragmentManager
	{
		public new IList<Fragment> Fragments => base.Fragments.OfType<Fragment> ().ToList ();

		public new Fragment FindFragmentById (int id) => base.FindFragmentById (id) as Fragment;
	}
}
