// Part of the stand-in for Android.Widget.AdapterView: the item-selected event arguments.
using System;
using Android.Views;

namespace Android.Widget
{
	public abstract partial class AdapterView
	{
		public partial class ItemSelectedEventArgs : EventArgs
		{
			public ItemSelectedEventArgs (AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}
}
