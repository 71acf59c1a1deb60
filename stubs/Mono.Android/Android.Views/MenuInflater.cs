// Stand-in for Android.Views.MenuInflater (Android host): reads a menu from the app's Resources/menu XML.
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/MenuInflater", DoNotGenerateAcw = true)]
	public partial class MenuInflater : Java.Lang.Object
	{
		public void Inflate (int menuRes, IMenu menu)
		{
			var app = AndroidHost.Host.Resources;
			var android = AndroidHost.AppResources.AndroidNs;
			foreach (var item in app.Xml (menuRes).Root.Elements ("item")) {
				var added = menu.Add (0, app.Ref ((string) item.Attribute (android + "id")), 0, app.Text ((string) item.Attribute (android + "title")));
				if ((string) item.Attribute (android + "visible") == "false")
					added.SetVisible (false);
			}
		}
	}
}
