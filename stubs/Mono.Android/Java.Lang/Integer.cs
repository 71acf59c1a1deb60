// Stand-in for Java.Lang.Integer: a boxed int, its own Java side.
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed partial class Integer : Number
	{
		readonly int value;

		public Integer (int value)
		{
			this.value = value;
		}

		public override int IntValue () => value;

		public static Integer ValueOf (int i) => new Integer (i);

		public override string ToString () => value.ToString ();

		public static explicit operator int (Integer value) => value.value;
	}
}
