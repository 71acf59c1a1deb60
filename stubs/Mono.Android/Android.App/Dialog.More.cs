// Part of the stand-in for Android.App.Dialog: a dialog interface; window features and content with layout parameters.
using Android.Views;

namespace Android.App
{
	public partial class Dialog : Android.Content.IDialogInterface
	{
		public bool RequestWindowFeature (int featureId) => true;
		public void SetContentView (View view, ViewGroup.LayoutParams @params) => SetContentView (view);
	}
}
