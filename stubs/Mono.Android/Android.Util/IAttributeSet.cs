// Stand-in for Android.Util.IAttributeSet (android.util.AttributeSet): the XML attributes of a view.
using Android.Runtime;

namespace Android.Util
{
	[Register ("android/util/AttributeSet", "", "")]
	public partial interface IAttributeSet : IJavaObject
	{
		string GetAttributeValue (string namespaceUri, string name);
	}
}
