/*
 * Android screen for a single transaction: the createFragment override reads the transaction's id,
 * type, date, amount and a widget id from the launching intent and builds a TransactionFragment
 * from them. The other overrides only pass through to their base methods.
 */
using Android.App;
using AndroidX.Fragment.App;
using Android.Content;
using Android.OS;
using Android.Views;
using static Android.OS.Build;

namespace SpendingTracker.Views
{
    /// <summary>
    /// The soft keyboard pans the window rather than resizing it, and the parent-activity metadata
    /// sets the target for up navigation.
    /// </summary>
    [Activity(Name = "com.telririx.spendingtracker.TransactionActivity", Label = "", WindowSoftInputMode = SoftInput.AdjustPan), MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.TabActivity")]
    public class TransactionActivity : SingleFragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override AndroidX.Fragment.App.Fragment createFragment()
        {
            // Missing numeric extras fall back to 0, while a missing transaction_type comes back
            // as null.
            int transactionId = Intent.GetIntExtra("transaction_id",0);
            string transactionType = Intent.GetStringExtra("transaction_type");
            long transactionDate = Intent.GetLongExtra("transaction_date", 0);
            double transactionAmount = Intent.GetDoubleExtra("transaction_amount", 0);
            int appWidgetId = Intent.GetIntExtra("appWidgetId", 0);
            // The values are handed over in this order, so it must match the parameter order of
            // newInstance.
            return TransactionFragment.newInstance(transactionId, transactionType, transactionDate, transactionAmount, appWidgetId);
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

    }
}
