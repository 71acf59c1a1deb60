// Stand-in for Android.Widget.ArrayAdapter<T>.
using System.Collections.Generic;
using Android.Content;

namespace Android.Widget
{
	public partial class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter (Context context, int textViewResourceId) : base (context, textViewResourceId)
		{
		}

		public ArrayAdapter (Context context, int textViewResourceId, IList<T> objects) : base (context, textViewResourceId, objects)
		{
		}

		public ArrayAdapter (Context context, int textViewResourceId, T [] objects) : base (context, textViewResourceId, objects)
		{
		}

		public ArrayAdapter (Context context, int resource, int textViewResourceId, IList<T> objects) : base (context, resource, objects)
		{
		}

		public void Add (T item)
		{
			items.Add (item);
			NotifyDataSetChanged ();
		}

		public void Clear ()
		{
			items.Clear ();
			NotifyDataSetChanged ();
		}

		public new T GetItem (int position) => (T) items [position];
	}
}
