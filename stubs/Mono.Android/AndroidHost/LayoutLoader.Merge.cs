// Part of the Android host stand-in: a layout whose root is <merge> adds its children to the parent it is inflated into.
using Android.Content;
using Android.Views;

namespace AndroidHost
{
	public static partial class LayoutLoader
	{
		public static bool Merge (Context context, int layoutId, ViewGroup root)
		{
			var xml = Host.Resources.Xml (layoutId).Root;
			if (xml.Name.LocalName != "merge")
				return false;
			foreach (var child in xml.Elements ())
				root.AddView (Build (context, child, null));
			return true;
		}
	}
}
