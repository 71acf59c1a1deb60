// Stand-in for Android.Content.IDialogInterface (Android host): what dialog callbacks get.
using Android.Runtime;

namespace Android.Content
{
	public partial interface IDialogInterface : IJavaObject
	{
		void Cancel ();
		void Dismiss ();
	}
}
