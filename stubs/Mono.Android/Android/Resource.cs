// Stand-in for Android.Resource: the platform's own resource ids.

namespace Android
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int Home = 16908332;
			public const int Content = 16908290;
			public const int List = 16908298;
		}

		public partial class Color
		{
			public const int Black = 17170444;
			public const int Transparent = 17170445;
			public const int White = 17170443;
		}

		public partial class Drawable
		{
			public const int IcMenuSearch = 17301583;
		}

		public partial class Animation
		{
			public const int FadeIn = 17432576;
			public const int FadeOut = 17432577;
		}

		public partial class Layout
		{
			public const int SimpleListItem1 = 17367043;
			public const int SimpleSpinnerItem = 17367048;
			public const int SimpleSpinnerDropDownItem = 17367049;
		}
	}
}
