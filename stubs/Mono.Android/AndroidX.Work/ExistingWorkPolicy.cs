// Stand-in for AndroidX.Work.ExistingWorkPolicy (androidx.work).
namespace AndroidX.Work
{
	public sealed partial class ExistingWorkPolicy : Java.Lang.Object
	{
		public static readonly ExistingWorkPolicy Replace = new ExistingWorkPolicy ();
		public static readonly ExistingWorkPolicy Keep = new ExistingWorkPolicy ();
		public static readonly ExistingWorkPolicy Append = new ExistingWorkPolicy ();
	}
}
