// Stand-in for Java.IO.FileOutputStream.
namespace Java.IO
{
	public partial class FileOutputStream : OutputStream
	{
		public FileOutputStream (File file)
		{
			stream = System.IO.File.Create (file.AbsolutePath);
		}

		public FileOutputStream (string name)
		{
			stream = System.IO.File.Create (name);
		}
	}
}
