// Stand-in for Java.Lang.Math.
namespace Java.Lang
{
	public static partial class Math
	{
		public static long Round (double a) => (long) System.Math.Floor (a + 0.5);
		public static int Round (float a) => (int) System.Math.Floor (a + 0.5f);
	}
}
