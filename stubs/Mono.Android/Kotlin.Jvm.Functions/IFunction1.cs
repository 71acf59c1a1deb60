// Stand-in for Kotlin.Jvm.Functions.IFunction1 (kotlin.jvm.functions.Function1): a callback the Java side invokes.
using Android.Runtime;

namespace Kotlin.Jvm.Functions
{
	[Register ("kotlin/jvm/functions/Function1", "", "")]
	public partial interface IFunction1 : IJavaObject
	{
		[Register ("invoke", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
		global::Java.Lang.Object Invoke (global::Java.Lang.Object p0);
	}
}
