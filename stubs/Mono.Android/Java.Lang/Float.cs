// Stand-in for Java.Lang.Float: a boxed float, its own Java side.
using System.Globalization;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Float", DoNotGenerateAcw = true)]
	public sealed partial class Float : Object
	{
		readonly float value;

		public Float (float value)
		{
			this.value = value;
		}

		public float FloatValue () => value;

		public override string ToString () => value.ToString (CultureInfo.InvariantCulture);
	}
}
