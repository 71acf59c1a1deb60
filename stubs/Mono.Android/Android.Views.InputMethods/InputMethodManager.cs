// Stand-in for Android.Views.InputMethods.InputMethodManager: the soft keyboard (there is none on the Device).
using Android.OS;
using Android.Runtime;

namespace Android.Views.InputMethods
{
	[Register ("android/view/inputmethod/InputMethodManager", DoNotGenerateAcw = true)]
	public partial class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow (IBinder windowToken, HideSoftInputFlags flags) => true;
		public bool ShowSoftInput (Android.Views.View view, ShowFlags flags) => true;
	}
}
