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

		public int IndexOfChild (View child) => children.IndexOf (child);

		public virtual void AddView (View child) => AddView (child, -1);

		public virtual void AddView (View child, int index)
		{
			if (child.Parent != null)
				throw new InvalidOperationException ("The specified child already has a parent.");
			child.Parent = this;
			if (!CheckLayoutParams (child.LayoutParameters))
				child.LayoutParameters = GenerateLayoutParams (child.LayoutParameters);
			if (index < 0)
				children.Add (child);
			else
				children.Insert (index, child);
			ChildViewAdded?.Invoke (this, new ChildViewAddedEventArgs (this, child));
		}

		public void AddView (View child, LayoutParams @params)
		{
			child.LayoutParameters = @params;
			AddView (child);
		}

		public virtual void RemoveView (View view)
		{
			if (children.Remove (view)) {
				view.Parent = null;
				ChildViewRemoved?.Invoke (this, new ChildViewRemovedEventArgs (this, view));
			}
		}

		public void RemoveViewAt (int index) => RemoveView (children [index]);

		public virtual void RemoveAllViews ()
		{
			foreach (var child in children)
				child.Parent = null;
			children.Clear ();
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

		public override View FindViewById (int id)
		{
			if (base.FindViewById (id) is View self)
				return self;
			foreach (var child in children)
				if (child.FindViewById (id) is View found)
					return found;
			return null;
		}

		public event EventHandler<ChildViewAddedEventArgs> ChildViewAdded;
		public event EventHandler<ChildViewRemovedEventArgs> ChildViewRemoved;

		public virtual bool OnInterceptTouchEvent (MotionEvent ev) => false;

		public Android.Animation.LayoutTransition LayoutTransition { get; set; }

		// A touch reaches the children only when this group does not take it.
		public override bool DispatchTouchEvent (MotionEvent e) => OnInterceptTouchEvent (e) ? false : base.DispatchTouchEvent (e);

		public partial class ChildViewAddedEventArgs : EventArgs
		{
			public ChildViewAddedEventArgs (View parent, View child) { Parent = parent; Child = child; }
			public View Parent { get; }
			public View Child { get; }
		}

		public partial class ChildViewRemovedEventArgs : EventArgs
		{
			public ChildViewRemovedEventArgs (View parent, View child) { Parent = parent; Child = child; }
			public View Parent { get; }
			public View Child { get; }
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

			public void SetMargins (int left, int top, int right, int bottom)
			{
				LeftMargin = left;
				TopMargin = top;
				RightMargin = right;
				BottomMargin = bottom;
			}

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
		}
	}
}
