// Stand-in for Java.IO.FileNotFoundException (Mono.Android).
using Android.Runtime;

namespace Java.IO
{
	[Register ("java/io/FileNotFoundException", DoNotGenerateAcw = true)]
	public partial class FileNotFoundException : System.IO.FileNotFoundException
	{
		public FileNotFoundException (string message) : base (message)
		{
		}
	}
}
