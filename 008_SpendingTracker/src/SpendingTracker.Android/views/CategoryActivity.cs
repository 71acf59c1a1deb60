/*
 * Hosts a single CategoryFragment in SingleFragmentActivity's layout, passing it the JSON category
 * string from the "category" extra that the category list screens put on the intent.
 */
using Android.Views;
using SpendingTracker.ViewModels;
using Android.Widget;
using Newtonsoft.Json;
using Android.OS;
using Android.App;
using AndroidX.Fragment.App;

namespace SpendingTracker.Views
{
    [Activity(Label = "")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.CategoriesActivity")]
    public class CategoryActivity : SingleFragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override AndroidX.Fragment.App.Fragment createFragment()
        {
            // The string is passed to the fragment unchanged.
            string jsonData = this.Intent.GetStringExtra("category");
            return CategoryFragment.newInstance(jsonData);
        }
    }
}
