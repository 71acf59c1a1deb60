// Stand-in for AndroidX.Core.Graphics.BlendModeCompat (androidx.core).
namespace AndroidX.Core.Graphics
{
	public sealed partial class BlendModeCompat : Java.Lang.Object
	{
		public static readonly BlendModeCompat SrcAtop = new BlendModeCompat ();
		public static readonly BlendModeCompat SrcIn = new BlendModeCompat ();
		public static readonly BlendModeCompat Multiply = new BlendModeCompat ();
	}
}
