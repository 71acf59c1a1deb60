// Stand-in for AndroidX.AppCompat.App.AlertDialog (androidx.appcompat): the host's alert dialog.
using Android.Content;

namespace AndroidX.AppCompat.App
{
	public partial class AlertDialog : Android.App.AlertDialog
	{
		public AlertDialog (Context context) : base (context)
		{
		}

		public new partial class Builder : Android.App.AlertDialog.Builder
		{
			public Builder (Context context) : base (context)
			{
			}
		}
	}
}
