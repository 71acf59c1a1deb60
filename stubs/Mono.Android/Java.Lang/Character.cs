// Stand-in for Java.Lang.Character.
namespace Java.Lang
{
	public sealed partial class Character : Object
	{
		public static bool IsDigit (char ch) => char.IsDigit (ch);
		public static bool IsLetter (char ch) => char.IsLetter (ch);
	}
}
