using Android.App;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Widget;

using SpendingTracker.ViewModels;
using Android.Text;
using SpendingTracker.Utilities;
using Android.Content.Res;
using Android.Graphics;
using GarlaTix.MaterialDialogs;
using AndroidX.Fragment.App;
using Java.IO;
using AndroidX.AppCompat.App;
using Android.Net;
using FileProvider = AndroidX.Core.Content.FileProvider;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SpendingTracker.Views
{
	[Activity (Label = "Pdf Viewer")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.TabActivity")]
    public class PdfViewActivity : SingleFragmentActivity
	{
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override Fragment createFragment()
        {
            return new PdfViewFragment();
        }
	}
}
