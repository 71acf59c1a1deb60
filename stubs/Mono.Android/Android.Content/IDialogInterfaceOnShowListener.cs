// Stand-in for Android.Content.IDialogInterfaceOnShowListener (Android host): told when a dialog is shown.
using Android.Runtime;

namespace Android.Content
{
	public partial interface IDialogInterfaceOnShowListener : IJavaObject
	{
		void OnShow (IDialogInterface dialog);
	}
}
