// Stand-in for Java.Lang.Throwable: a Java exception as a .NET exception.
namespace Java.Lang
{
	public partial class Throwable : System.Exception
	{
		public Throwable ()
		{
		}

		public Throwable (string message) : base (message)
		{
		}

		public Throwable (string message, System.Exception cause) : base (message, cause)
		{
		}

		public string LocalizedMessage => Message;
		public void PrintStackTrace () => System.Console.Error.WriteLine (this);
	}
}
