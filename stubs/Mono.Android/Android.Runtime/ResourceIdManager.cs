// Stand-in for Android.Runtime.ResourceIdManager (Mono.Android): the app's Resource ids are final here; nothing to update.
namespace Android.Runtime
{
	public static partial class ResourceIdManager
	{
		public static void UpdateIdValues ()
		{
		}
	}
}
