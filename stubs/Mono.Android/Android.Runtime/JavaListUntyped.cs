// Stand-in for Android.Runtime.JavaList (the non-generic java.util.List wrapper).
using System.Collections.Generic;

namespace Android.Runtime
{
	public partial class JavaList : Java.Lang.Object
	{
		readonly List<object> items = new List<object> ();

		public int Count => items.Count;
		public void Add (object item) => items.Add (item);
		public object this [int index] => items [index];
	}
}
