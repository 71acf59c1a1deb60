// Part of the stand-in for Android.Widget.TextView: compound drawables (kept) and the three-argument constructor.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Widget
{
	public partial class TextView
	{
		readonly Drawable [] compound = new Drawable [4];

		public TextView (Context context, IAttributeSet attrs, int defStyle) : this (context, attrs)
		{
		}

		public int CompoundDrawablePadding { get; set; }
		public int CompoundPaddingLeft => 0;
		public int CompoundPaddingTop => 0;
		public int CompoundPaddingRight => 0;
		public int CompoundPaddingBottom => 0;

		public Drawable [] GetCompoundDrawables () => (Drawable []) compound.Clone ();

		public void SetCompoundDrawablesWithIntrinsicBounds (Drawable left, Drawable top, Drawable right, Drawable bottom)
		{
			compound [0] = left;
			compound [1] = top;
			compound [2] = right;
			compound [3] = bottom;
		}

		public void SetCompoundDrawables (Drawable left, Drawable top, Drawable right, Drawable bottom) =>
			SetCompoundDrawablesWithIntrinsicBounds (left, top, right, bottom);
	}
}
