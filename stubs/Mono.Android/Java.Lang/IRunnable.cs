// Stand-in for Java.Lang.IRunnable (java.lang.Runnable).
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Runnable", "", "")]
	public partial interface IRunnable : IJavaObject
	{
		[Register ("run", "()V", "GetRunHandler")]
		void Run ();
	}
}
