// Stand-in for Android.Util.SparseIntArray.
using System.Collections.Generic;

namespace Android.Util
{
	public partial class SparseIntArray : Java.Lang.Object
	{
		readonly SortedList<int, int> map = new SortedList<int, int> ();

		public SparseIntArray ()
		{
		}

		public void Clear () => map.Clear ();
		public int Get (int key) => map.TryGetValue (key, out var v) ? v : 0;
		public int Get (int key, int valueIfKeyNotFound) => map.TryGetValue (key, out var v) ? v : valueIfKeyNotFound;
		public void Put (int key, int value) => map [key] = value;
		public int Size () => map.Count;
	}
}
