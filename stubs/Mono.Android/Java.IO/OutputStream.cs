// Stand-in for Java.IO.OutputStream over a .NET stream.
namespace Java.IO
{
	public partial class OutputStream : Java.Lang.Object
	{
		protected System.IO.Stream stream;

		public virtual void Write (byte [] buffer) => stream.Write (buffer, 0, buffer.Length);
		public virtual void Write (byte [] buffer, int offset, int count) => stream.Write (buffer, offset, count);
		public virtual void Flush () => stream.Flush ();
		public virtual void Close () => stream.Dispose ();
	}
}
