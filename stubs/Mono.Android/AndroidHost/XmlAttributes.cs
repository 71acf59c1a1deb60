// Part of the Android host stand-in: a layout element's attributes, given to the view as its IAttributeSet
// (looked up by local name: "android:text" and "local:MvxBind" are "text" and "MvxBind").
using System.Linq;
using System.Xml.Linq;
using Android.Util;

namespace AndroidHost
{
	public sealed class XmlAttributes : Java.Lang.Object, IAttributeSet
	{
		readonly XElement element;

		public XmlAttributes (XElement element)
		{
			this.element = element;
		}

		public string this [string localName] => element.Attributes ().FirstOrDefault (a => a.Name.LocalName == localName)?.Value;

		public string GetAttributeValue (string namespaceUri, string name) => this [name];
	}
}
