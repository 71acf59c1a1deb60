// Stand-in for Android.Widget.ArrayAdapter: items shown as text rows (a layout's first TextView, or a TextView).
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
	public partial class ArrayAdapter : BaseAdapter, ISpinnerAdapter
	{
		readonly Context context;
		readonly int resource;
		protected readonly List<object> items = new List<object> ();

		public ArrayAdapter (Context context, int textViewResourceId)
		{
			this.context = context;
			resource = textViewResourceId;
		}

		public ArrayAdapter (Context context, int textViewResourceId, System.Collections.IEnumerable objects) : this (context, textViewResourceId)
		{
			foreach (var o in objects)
				items.Add (o);
		}

		public Context Context => context;
		public override int Count => items.Count;
		public override long GetItemId (int position) => position;
		public override Java.Lang.Object GetItem (int position) => items [position] as Java.Lang.Object ?? new Java.Lang.String (items [position]?.ToString ());

		public void SetDropDownViewResource (int resource) { }

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var text = new TextView (context) { Text = items [position]?.ToString () };
			return text;
		}

		public static ArrayAdapter CreateFromResource (Context context, int textArrayResId, int textViewResId) =>
			new ArrayAdapter (context, textViewResId, context.Resources.GetStringArray (textArrayResId));
	}
}
