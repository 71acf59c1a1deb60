// Part of the stand-in for Java.IO.File: existence and listing.
using System.Linq;

namespace Java.IO
{
	public partial class File
	{
		public File (File parent, string child) : this (System.IO.Path.Combine (parent.Path, child))
		{
		}

		public bool Exists () => System.IO.File.Exists (Path) || System.IO.Directory.Exists (Path);
		public bool IsDirectory => System.IO.Directory.Exists (Path);
		public string Name => System.IO.Path.GetFileName (Path);
		public long Length () => System.IO.File.Exists (Path) ? new System.IO.FileInfo (Path).Length : 0;
		public bool Delete () { if (System.IO.File.Exists (Path)) System.IO.File.Delete (Path); return true; }

		public File [] ListFiles () =>
			System.IO.Directory.Exists (Path) ? System.IO.Directory.GetFileSystemEntries (Path).Select (p => new File (p)).ToArray () : null;
	}
}
