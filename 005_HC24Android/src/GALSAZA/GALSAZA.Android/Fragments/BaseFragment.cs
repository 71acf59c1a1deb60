/*
 * Abstract base for the app's MvvmCross fragments; it adds nothing beyond MvxFragment.
 */
using Android.Support.V4.App;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Content;
using MvvmCross.Droid.Support.V4;

namespace HC24Android.Views.Frags
{
	public abstract class BaseFragmentView : MvxFragment
	{
		protected BaseFragmentView()
		{
		}
	}
}
