// Stand-in for AndroidX.Core.App.NavUtils (androidx.core): the parent activity of the manifest ([Activity(ParentActivity)]).
using System.Reflection;
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
	public partial class NavUtils : Java.Lang.Object
	{
		public static string GetParentActivityName (Android.App.Activity sourceActivity) =>
			sourceActivity.GetType ().GetCustomAttribute<ActivityAttribute> ()?.ParentActivity?.FullName;

		public static void NavigateUpFromSameTask (Android.App.Activity sourceActivity)
		{
			var parent = sourceActivity.GetType ().GetCustomAttribute<ActivityAttribute> ()?.ParentActivity;
			if (parent != null)
				sourceActivity.StartActivity (new Intent (sourceActivity, parent).AddFlags (ActivityFlags.ClearTop));
			sourceActivity.Finish ();
		}
	}
}
