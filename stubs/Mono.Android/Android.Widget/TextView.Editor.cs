// Part of the stand-in for Android.Widget.TextView: the editor action (the keyboard's done/next/search key).
using System;
using Android.Views.InputMethods;

namespace Android.Widget
{
	public partial class TextView
	{
		public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
		Android.Text.ISpanned textFormatted;

		// Styled text: its characters are the view's text (the screen print shows them).
		public Android.Text.ISpanned TextFormatted {
			get => textFormatted;
			set {
				textFormatted = value;
				Text = value?.ToString ();
			}
		}
		public Android.Text.TextPaint Paint { get; } = new Android.Text.TextPaint ();
		public Android.Text.Layout Layout => null;

		public event EventHandler<EditorActionEventArgs> EditorAction;

		public partial class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs (bool handled, ImeAction actionId, Android.Views.KeyEvent e)
			{
				Handled = handled;
				ActionId = actionId;
				Event = e;
			}

			public bool Handled { get; set; }
			public ImeAction ActionId { get; }
			public Android.Views.KeyEvent Event { get; }
		}
	}
}
