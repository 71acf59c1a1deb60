// Stand-in for Android.Text.Method.PasswordTransformationMethod (Android host): shows a text view's text as dots.
using Android.Runtime;

namespace Android.Text.Method
{
	[Register ("android/text/method/PasswordTransformationMethod", DoNotGenerateAcw = true)]
	public partial class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
	{
	}
}
