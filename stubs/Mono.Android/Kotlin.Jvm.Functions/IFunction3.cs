// Stand-in for Kotlin.Jvm.Functions.IFunction3 (kotlin.jvm.functions.Function3): a callback the Java side invokes.
using Android.Runtime;

namespace Kotlin.Jvm.Functions
{
	[Register ("kotlin/jvm/functions/Function3", "", "")]
	public partial interface IFunction3 : IJavaObject
	{
		[Register ("invoke", "(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		global::Java.Lang.Object Invoke (global::Java.Lang.Object p0, global::Java.Lang.Object p1, global::Java.Lang.Object p2);
	}
}
