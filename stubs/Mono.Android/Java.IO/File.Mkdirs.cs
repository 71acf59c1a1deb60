// Part of the stand-in for Java.IO.File: making its folders.
namespace Java.IO
{
	public partial class File
	{
		public bool Mkdirs () => System.IO.Directory.CreateDirectory (Path) != null;
	}
}
