// Stand-in for Android.Runtime.JniHandleOwnership (references are not counted by the fake JNI).
namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}
}
