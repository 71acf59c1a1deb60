// Stand-in for Android.Views.View (Android host): a view, a plain object with the state and events the apps use.
// Nothing is measured or drawn; a tap is PerformClick, a long press PerformLongClick.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	[Register ("android/view/View", DoNotGenerateAcw = true)]
	public partial class View : Java.Lang.Object
	{
		public View (Android.Content.Context context)
		{
			Context = context;
		}

		public View (Context context, IAttributeSet attrs) : this (context)
		{
		}

		public View (Context context, IAttributeSet attrs, int defStyleAttr) : this (context)
		{
		}

		protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Android.Content.Context Context { get; }
		public virtual int Id { get; set; }
		public virtual ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public bool Clickable { get; set; }
		public bool LongClickable { get; set; }
		public bool Focusable { get; set; }
		public Java.Lang.Object Tag { get; set; }
		public IViewParent Parent { get; internal set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.MarginLayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
		public Drawable Background { get; set; }
		public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.Content.Res.Resources.Instance;
		public Android.OS.IBinder WindowToken => null;
		public float Alpha { get; set; } = 1;
		public int Width => 0;
		public int Height => 0;
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }
		public bool HasFocus { get; private set; }

		public View RootView {
			get {
				View v = this;
				while (v.Parent is View p)
					v = p;
				return v;
			}
		}

		public event EventHandler Click;

		IOnTouchListener touchListener;

		public void SetOnTouchListener (IOnTouchListener listener) => touchListener = listener;

		// A touch on the view (the Device's swipe): its touch listener first, then the view itself.
		public virtual bool DispatchTouchEvent (MotionEvent e) => touchListener?.OnTouch (this, e) ?? false;

		public partial interface IOnTouchListener : IJavaObject
		{
			bool OnTouch (View v, MotionEvent e);
		}
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs (bool handled)
			{
				Handled = handled;
			}

			public bool Handled { get; set; }
		}

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs (bool handled, bool hasFocus)
			{
				Handled = handled;
				HasFocus = hasFocus;
			}

			public bool Handled { get; set; }
			public bool HasFocus { get; }
		}

		public static class MeasureSpec
		{
			public static int GetSize (int measureSpec) => measureSpec & 0x3fffffff;
			public static MeasureSpecMode GetMode (int measureSpec) => (MeasureSpecMode) (measureSpec & unchecked((int) 0xc0000000));
			public static int MakeMeasureSpec (int size, MeasureSpecMode mode) => (size & 0x3fffffff) | (int) mode;
		}

		// A tap: the click listeners run (a disabled view ignores it).
		public virtual bool PerformClick ()
		{
			if (!Enabled || Click == null)
				return false;
			Click (this, EventArgs.Empty);
			return true;
		}

		public virtual bool PerformLongClick ()
		{
			if (!Enabled || LongClick == null)
				return false;
			LongClick (this, new LongClickEventArgs (true));
			return true;
		}

		public virtual View FindViewById (int id) => id != 0 && Id == id ? this : null;

		public virtual View FindViewWithTag (Java.Lang.Object tag) => Equals (Tag, tag) || Tag != null && tag != null && Tag.ToString () == tag.ToString () ? this : null;

		public bool PostDelayed (Action action, long delayMillis) => new Android.OS.Handler ().PostDelayed (action, delayMillis);

		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);

		public bool RequestFocus ()
		{
			HasFocus = true;
			FocusChange?.Invoke (this, new FocusChangeEventArgs (false, true));
			return true;
		}

		public void SetBackgroundResource (int resid) => Background = AndroidHost.Drawables.Get (resid);
		public void SetBackgroundColor (Color color) => Background = new ColorDrawable (color);
		public void SetBackgroundDrawable (Drawable d) => Background = d;
		public void SetPadding (int left, int top, int right, int bottom) { }
		public void Invalidate () { }
		public void RequestLayout () { }
		public bool Post (Action action) { AndroidHost.Host.Ui.Post (action); return true; }

		protected virtual void OnDraw (Canvas canvas) { }
		protected virtual void OnFinishInflate () { }
		protected virtual void OnSizeChanged (int w, int h, int oldw, int oldh) { }

		protected virtual void OnMeasure (int widthMeasureSpec, int heightMeasureSpec) =>
			SetMeasuredDimension (MeasureSpec.GetSize (widthMeasureSpec), MeasureSpec.GetSize (heightMeasureSpec));

		protected void SetMeasuredDimension (int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		internal void FinishInflate () => OnFinishInflate ();
	}
}
