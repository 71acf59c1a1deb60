// Stand-in for Android.Widget.TextView (Android host): a text view; typing into it raises TextChanged.
using System;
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
		public Typeface Typeface { get; set; }
		public Color CurrentTextColor { get; private set; }
		public int Length () => text.Length;

		public void SetTypeface (Typeface tf, TypefaceStyle style) => Typeface = tf;
		public void SetTypeface (Typeface tf) => Typeface = tf;
		public void SetTextColor (Color color) => CurrentTextColor = color;
		public virtual void SetTextSize (ComplexUnitType unit, float size) { }
		public void SetShadowLayer (float radius, float dx, float dy, Color color) { }
		public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }

		IOnEditorActionListener editorListener;

		public void SetOnEditorActionListener (IOnEditorActionListener listener) => editorListener = listener;

		// The keyboard's action key (Done, Next...) pressed in this field.
		public bool OnEditorAction (Android.Views.InputMethods.ImeAction action)
		{
			var args = new EditorActionEventArgs (true, action, null);
			EditorAction?.Invoke (this, args);
			return (editorListener?.OnEditorAction (this, action, null) ?? false) || EditorAction != null && args.Handled;
		}

		public partial interface IOnEditorActionListener : IJavaObject
		{
			bool OnEditorAction (TextView v, Android.Views.InputMethods.ImeAction actionId, Android.Views.KeyEvent e);
		}
		public void SetText (string value, BufferType type) => Text = value;

		public enum BufferType
		{
			Normal,
			Spannable,
			Editable
		}
	}
}
