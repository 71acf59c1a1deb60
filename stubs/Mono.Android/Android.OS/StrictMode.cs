// Stand-in for Android.OS.StrictMode: policies are accepted and not enforced.
namespace Android.OS
{
	public sealed partial class StrictMode : Java.Lang.Object
	{
		public static void SetVmPolicy (VmPolicy policy) { }

		public sealed partial class VmPolicy : Java.Lang.Object
		{
			public partial class Builder : Java.Lang.Object
			{
				public VmPolicy Build () => new VmPolicy ();
			}
		}
	}
}
