/*
 * Declares the Backups activity, whose parent-activity metadata points up to TabActivity. It
 * supplies a new BackupsFragment from its createFragment override.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;
using AndroidX.Fragment.App;

using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using SpendingTracker.Managers;
using GalaSoft.MvvmLight.Ioc;
using Android.Text;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace SpendingTracker.Views
{
	[Activity (Label = "Backups")]
	[MetaData ("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.TabActivity")]
	public class BackupsActivity : SingleFragmentActivity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
		}

		/// <summary>
		/// Creates a fresh fragment on each call, so the activity itself holds no fragment state.
		/// </summary>
		protected override AndroidX.Fragment.App.Fragment createFragment()
		{
			return new BackupsFragment();
		}
	}
}
