// Stand-in for Android.Resource: the platform's own resource ids.

namespace Android
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int Home = 16908332;
		}
	}
}
