// Stand-in for Java.Lang.Number.
namespace Java.Lang
{
	public abstract partial class Number : Object
	{
		public abstract int IntValue ();
	}
}
