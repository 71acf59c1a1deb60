// Stand-in for Android.Text.Method.IMovementMethod.
namespace Android.Text.Method
{
	public partial interface IMovementMethod : Android.Runtime.IJavaObject
	{
	}
}
