// Stand-in for Android.Views.MenuInflater (Android host): reads a menu from the app's Resources/menu XML.
using System.Linq;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/MenuInflater", DoNotGenerateAcw = true)]
	public partial class MenuInflater : Java.Lang.Object
	{
		public void Inflate (int menuRes, IMenu menu) => InflateItems (AndroidHost.Host.Resources.Xml (menuRes).Root, menu);

		// The items of a <menu> element (an item's own <menu> is its sub-menu); items in a <group> count as its own.
		static void InflateItems (System.Xml.Linq.XElement root, IMenu menu)
		{
			var app = AndroidHost.Host.Resources;
			var android = AndroidHost.AppResources.AndroidNs;
			foreach (var item in root.Elements ("item").Concat (root.Elements ("group").Elements ("item"))) {
				var added = menu.Add (0, app.Ref ((string) item.Attribute (android + "id")), 0, app.Text ((string) item.Attribute (android + "title")));
				if (item.Attribute (android + "icon") is System.Xml.Linq.XAttribute icon)
					added.SetIcon (app.Ref ((string) icon));
				if ((string) item.Attribute (android + "visible") == "false")
					added.SetVisible (false);
				if (item.Element ("menu") is System.Xml.Linq.XElement sub)
					InflateItems (sub, ((AndroidHost.MenuItem) added).AddSubMenu ());
			}
		}
	}
}
