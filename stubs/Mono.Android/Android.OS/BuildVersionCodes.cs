// Stand-in for Android.OS.BuildVersionCodes (Android host): Android API levels.
namespace Android.OS
{
	public enum BuildVersionCodes
	{
		Gingerbread = 9,
		Honeycomb = 11,
		IceCreamSandwich = 14,
		JellyBean = 16,
		Kitkat = 19,
		Lollipop = 21,
		M = 23,
		N = 24,
		O = 26,
		P = 28,
		Q = 29,
		R = 30,
		S = 31,
		Tiramisu = 33,
		UpsideDownCake = 34
	}
}
