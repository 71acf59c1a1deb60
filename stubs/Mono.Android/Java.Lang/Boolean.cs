// Stand-in for Java.Lang.Boolean: a boxed boolean, its own Java side.
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Boolean", DoNotGenerateAcw = true)]
	public sealed partial class Boolean : Object
	{
		readonly bool value;

		public Boolean (bool value)
		{
			this.value = value;
		}

		public bool BooleanValue () => value;

		public override string ToString () => value ? "true" : "false";
	}
}
