using Android.App;
using Android.Content;
using Android.Widget;

using AndroidX.Fragment.App;
using AndroidX.AppCompat.App;

using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SpendingTracker.Views
{
    [Activity(Label = "", Exported = true), IntentFilter(new[] { "android.intent.action.SEARCH" })]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.TransactionActivity")]

    public class CategoryPickerActivity : SingleFragmentActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetDefaultKeyMode(DefaultKey.SearchLocal);
        }

        protected override Fragment createFragment()
        {
            string transaction_type = this.Intent.GetStringExtra("transaction_type");

            return CategoriesFragment.newInstance(transaction_type);
        }
    }

}
