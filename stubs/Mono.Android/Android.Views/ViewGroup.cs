// Stand-in for Android.Views.ViewGroup (Android host): a view holding views.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	[Register ("android/view/ViewGroup", DoNotGenerateAcw = true)]
	public abstract partial class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View> ();

		protected ViewGroup (Android.Content.Context context) : base (context)
		{
		}

		protected ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		protected ViewGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		protected abstract void OnLayout (bool changed, int l, int t, int r, int b);

		public int ChildCount => children.Count;

		public View GetChildAt (int index) => index >= 0 && index < children.Count ? children [index] : null;

		public virtual void AddView (View child) => AddView (child, -1);

		public virtual void AddView (View child, int index)
		{
			if (child.Parent != null)
				throw new InvalidOperationException ("The specified child already has a parent.");
			child.Parent = this;
			if (index < 0)
				children.Add (child);
			else
				children.Insert (index, child);
		}

		public void AddView (View child, LayoutParams @params)
		{
			child.LayoutParameters = @params;
			AddView (child);
		}

		public virtual void RemoveView (View view)
		{
			if (children.Remove (view))
				view.Parent = null;
		}

		public virtual void RemoveAllViews ()
		{
			foreach (var child in children)
				child.Parent = null;
			children.Clear ();
		}

		public override View FindViewById (int id)
		{
			if (base.FindViewById (id) is View self)
				return self;
			foreach (var child in children)
				if (child.FindViewById (id) is View found)
					return found;
			return null;
		}

		public override View FindViewWithTag (Java.Lang.Object tag)
		{
			if (base.FindViewWithTag (tag) is View self)
				return self;
			foreach (var child in children)
				if (child.FindViewWithTag (tag) is View found)
					return found;
			return null;
		}

		public partial class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams (int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public partial class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height)
			{
			}

			public int BottomMargin { get; set; }
		}
	}
}
