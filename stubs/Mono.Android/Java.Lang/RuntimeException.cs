// Stand-in for Java.Lang.RuntimeException.
namespace Java.Lang
{
	public partial class RuntimeException : Exception
	{
		public RuntimeException ()
		{
		}

		public RuntimeException (string message) : base (message)
		{
		}
	}
}
