// Stand-in for Android.Text.Method.ITransformationMethod (Android host): how a text view shows its text.
using Android.Runtime;

namespace Android.Text.Method
{
	public partial interface ITransformationMethod : IJavaObject
	{
	}
}
