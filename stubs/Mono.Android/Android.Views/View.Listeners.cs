// Part of the stand-in for Android.Views.View: listener interfaces, touch, tree observer and the members the screens
// set on views.
using System;
using Android.Runtime;

namespace Android.Views
{
	public partial class View
	{
		IOnClickListener clickListener;
		IOnLongClickListener longClickListener;

		public event EventHandler<TouchEventArgs> Touch;

		public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver ();
		public TouchDelegate TouchDelegate { get; set; }
		public float TranslationX { get; set; }
		public float TranslationY { get; set; }
		public Animations.Animation Animation { get; private set; }

		public void SetOnClickListener (IOnClickListener l)
		{
			if (clickListener != null)
				Click -= OnListenerClick;
			clickListener = l;
			if (l != null)
				Click += OnListenerClick;
		}

		void OnListenerClick (object sender, EventArgs e) => clickListener?.OnClick (this);

		public void SetOnLongClickListener (IOnLongClickListener l)
		{
			if (longClickListener != null)
				LongClick -= OnListenerLongClick;
			longClickListener = l;
			if (l != null)
				LongClick += OnListenerLongClick;
		}

		void OnListenerLongClick (object sender, LongClickEventArgs e) => e.Handled = longClickListener?.OnLongClick (this) ?? false;


		public void StartAnimation (Animations.Animation animation)
		{
			Animation = animation;
			animation?.Run ();
		}

		public void GetHitRect (Android.Graphics.Rect outRect) { }
		public void Measure (int widthMeasureSpec, int heightMeasureSpec) => OnMeasure (widthMeasureSpec, heightMeasureSpec);
		public void Layout (int l, int t, int r, int b) { }
		// The view draws itself, then a text view its text and a group its shown children, in order.
		public void Draw (Android.Graphics.Canvas canvas)
		{
			OnDraw (canvas);
			if (this is Android.Widget.TextView textView && !string.IsNullOrEmpty (textView.Text))
				canvas.DrawText (textView.Text, 0, 0, textView.Paint);
			if (this is ViewGroup group)
				for (var i = 0; i < group.ChildCount; i++)
					if (group.GetChildAt (i).Visibility == ViewStates.Visible)
						group.GetChildAt (i).Draw (canvas);
		}

		public virtual bool OnTouchEvent (MotionEvent e) => false;

		public partial class TouchEventArgs : EventArgs
		{
			public TouchEventArgs (bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		[Register ("android/view/View$OnClickListener", DoNotGenerateAcw = true)]
		public partial interface IOnClickListener : IJavaObject
		{
			void OnClick (View v);
		}

		[Register ("android/view/View$OnLongClickListener", DoNotGenerateAcw = true)]
		public partial interface IOnLongClickListener : IJavaObject
		{
			bool OnLongClick (View v);
		}
	}
}
