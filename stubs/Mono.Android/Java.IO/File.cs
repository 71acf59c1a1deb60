// Stand-in for Java.IO.File (Android host): a file path.
using System;
using Android.Runtime;

namespace Java.IO
{
	[Register ("java/io/File", DoNotGenerateAcw = true)]
	public partial class File : Java.Lang.Object
	{
		public File (string pathname)
		{
			Path = pathname;
		}

		public string Path { get; }
		public string AbsolutePath => System.IO.Path.GetFullPath (Path);

		protected File (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
