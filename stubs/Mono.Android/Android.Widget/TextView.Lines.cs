// Part of the stand-in for Android.Widget.TextView: line and size settings (kept; nothing is laid out).
namespace Android.Widget
{
	public partial class TextView
	{
		public virtual float TextSize { get; set; } = 14;
		public int MaxLines { get; private set; } = int.MaxValue;

		public virtual void SetText (Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString ();
		public virtual void SetMaxLines (int maxLines) => MaxLines = maxLines;
		public virtual void SetLines (int lines) => MaxLines = lines;
		public virtual void SetSingleLine () => MaxLines = 1;
		public virtual void SetLineSpacing (float add, float mult) { }
		public void SetTextColor (Android.Content.Res.ColorStateList colors) { }
		public void SetCompoundDrawablesWithIntrinsicBounds (int left, int top, int right, int bottom) { }

		protected virtual void OnTextChanged (Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
	}
}
