// Stand-in for Java.Lang.Runtime (Mono.Android): the process's runtime (processor count).
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Runtime", DoNotGenerateAcw = true)]
	public partial class Runtime : Object
	{
		static readonly Runtime runtime = new Runtime ();

		public static Runtime GetRuntime () => runtime;

		public int AvailableProcessors () => System.Environment.ProcessorCount;
	}
}
