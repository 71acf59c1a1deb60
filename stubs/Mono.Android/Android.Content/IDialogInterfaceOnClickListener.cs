// Stand-in for Android.Content.IDialogInterfaceOnClickListener.
namespace Android.Content
{
	public partial interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
	{
		void OnClick (IDialogInterface dialog, int which);
	}
}
