// Stand-in for Android.Util.SparseArray: int keys to values, in key order.
using System.Collections.Generic;

namespace Android.Util
{
	public partial class SparseArray : Java.Lang.Object
	{
		protected readonly SortedList<int, object> map = new SortedList<int, object> ();

		public SparseArray ()
		{
		}

		public SparseArray (int initialCapacity)
		{
		}

		public int Size () => map.Count;
		public void Clear () => map.Clear ();
		public int IndexOfKey (int key) => map.IndexOfKey (key);
		public int KeyAt (int index) => map.Keys [index];
		public void Put (int key, Java.Lang.Object value) => map [key] = value;
		public void Remove (int key) => map.Remove (key);
		public void Delete (int key) => map.Remove (key);
	}
}
