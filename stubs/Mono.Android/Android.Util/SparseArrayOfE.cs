// Stand-in for Android.Util.SparseArray<E>.
namespace Android.Util
{
	public partial class SparseArray<E> : SparseArray
	{
		public SparseArray ()
		{
		}

		public SparseArray (int initialCapacity)
		{
		}

		public void Append (int key, E value) => map [key] = value;
		public void Put (int key, E value) => map [key] = value;
		public E Get (int key) => map.TryGetValue (key, out var v) ? (E) v : default;
		public E ValueAt (int index) => (E) map.Values [index];
	}
}
