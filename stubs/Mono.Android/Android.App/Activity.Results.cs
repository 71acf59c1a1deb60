// Part of the stand-in for Android.App.Activity: StartActivityForResult / SetResult / OnActivityResult — when the started
// activity finishes, its result goes back to the one that started it.
using Android.Content;

namespace Android.App
{
	public partial class Activity
	{
		Result resultCode = Result.Canceled;
		Intent resultData;

		public void SetResult (Result resultCode, Intent data)
		{
			this.resultCode = resultCode;
			resultData = data;
		}

		public virtual void StartActivityForResult (Intent intent, int requestCode) =>
			AndroidHost.ActivityResults.Start (this, intent, (code, data) => OnActivityResult (requestCode, (Result) code, data));

		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }

		void DeliverResult ()
		{
			var to = Intent?.ResultTo;
			if (to == null)
				return;
			Intent.ResultTo = null;
			to ((int) resultCode, resultData);
		}
	}
}
