// Stand-in for Android.Widget.TextView (Android host): a text view; typing into it raises TextChanged.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/TextView", DoNotGenerateAcw = true)]
	public partial class TextView : Android.Views.View
	{
		string text = "";

		public TextView (Android.Content.Context context) : base (context)
		{
		}

		public TextView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		protected TextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public event EventHandler<TextChangedEventArgs> TextChanged;

		public virtual string Text {
			get => text;
			set {
				var before = text;
				text = value ?? "";
				if (before != text)
					TextChanged?.Invoke (this, new TextChangedEventArgs (text, 0, before.Length, text.Length));
			}
		}

		public string Hint { get; set; }
		public InputTypes InputType { get; set; }
		public PaintFlags PaintFlags { get; set; }
		public Typeface Typeface { get; private set; }
		public Color CurrentTextColor { get; private set; }
		public int Length => text.Length;

		public void SetTypeface (Typeface tf, TypefaceStyle style) => Typeface = tf;
		public void SetTypeface (Typeface tf) => Typeface = tf;
		public void SetTextColor (Color color) => CurrentTextColor = color;
		public virtual void SetTextSize (ComplexUnitType unit, float size) { }
		public void SetShadowLayer (float radius, float dx, float dy, Color color) { }
		public void SetText (string value, BufferType type) => Text = value;
		public int CompoundDrawablePadding { get; set; }
		public float TextSize { get; set; } = 14;
		public Android.Graphics.Drawables.Drawable [] CompoundDrawables { get; private set; } = new Android.Graphics.Drawables.Drawable [4];
		public void SetCompoundDrawablesWithIntrinsicBounds (Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom) =>
			CompoundDrawables = new [] { left, top, right, bottom };
		public void SetCompoundDrawablesWithIntrinsicBounds (int left, int top, int right, int bottom) =>
			CompoundDrawables = new [] { left, top, right, bottom }.Select (id => id == 0 ? null : AndroidHost.Drawables.Get (id)).ToArray ();

		// Styled text: the print shows its characters.
		public Java.Lang.ICharSequence TextFormatted {
			get => new Java.Lang.String (Text);
			set => Text = value?.ToString ();
		}

		public enum BufferType
		{
			Normal,
			Spannable,
			Editable
		}
	}
}
