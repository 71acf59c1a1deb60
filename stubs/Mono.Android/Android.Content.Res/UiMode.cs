// Stand-in for Android.Content.Res.UiMode.
using System;

namespace Android.Content.Res
{
	[Flags]
	public enum UiMode
	{
		TypeNormal = 1,
		NightNo = 16,
		NightYes = 32,
		NightMask = 48,
	}
}
