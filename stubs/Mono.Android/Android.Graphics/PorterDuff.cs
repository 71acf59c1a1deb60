// Stand-in for Android.Graphics.PorterDuff.
namespace Android.Graphics
{
	public partial class PorterDuff : Java.Lang.Object
	{
		public sealed partial class Mode : Java.Lang.Object
		{
			public static readonly Mode Multiply = new Mode ();
			public static readonly Mode SrcAtop = new Mode ();
			public static readonly Mode SrcIn = new Mode ();
		}
	}
}
