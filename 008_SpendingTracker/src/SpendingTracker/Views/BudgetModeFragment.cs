/*
 * Declares the Budget Mode settings activity, which hosts a BudgetModeFragment as its one fragment
 * and names SettingsActivity as its parent for up navigation.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.List;
using GalaSoft.MvvmLight.Messaging;
using Java.Util;
using Kotlin.Jvm.Functions;
using Microsoft.AppCenter.Crashes;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Views
{
	[Activity(Label = "Budget Mode")]
	[MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.SettingsActivity")]
	public class BudgetModeActivity : SingleFragmentActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
		}

		/// <summary>
		/// Returns a new BudgetModeFragment with no arguments each time it is called.
		/// </summary>
		protected override AndroidX.Fragment.App.Fragment createFragment()
		{
			return new BudgetModeFragment();
		}
	}
}
