// Stand-in for Kotlin.Jvm.Functions.IFunction2 (kotlin.jvm.functions.Function2): a callback the Java side invokes.
using Android.Runtime;

namespace Kotlin.Jvm.Functions
{
	[Register ("kotlin/jvm/functions/Function2", "", "")]
	public partial interface IFunction2 : IJavaObject
	{
		[Register ("invoke", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		global::Java.Lang.Object Invoke (global::Java.Lang.Object p0, global::Java.Lang.Object p1);
	}
}
