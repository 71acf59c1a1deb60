// Part of the stand-in for Android.Content.Res.Resources: dimensions (dp to pixels) and raw resources.
namespace Android.Content.Res
{
	public partial class Resources
	{
		public float GetDimension (int id) => AndroidHost.Host.Resources.GetDimension (id) * DisplayMetrics.Density;
		public int GetDimensionPixelSize (int id) => (int) GetDimension (id);
		public System.IO.Stream OpenRawResource (int id) => AndroidHost.Host.Resources.OpenRaw (id);
	}
}
