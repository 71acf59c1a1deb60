// Stand-in for Android.App.AlertDialog (Android host): a dialog with a title, a message or a custom view and up to
// three buttons; the Device presses them with `dialog positive|negative|neutral`.
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	[Register ("android/app/AlertDialog", DoNotGenerateAcw = true)]
	public partial class AlertDialog : Dialog
	{
		protected AlertDialog (Context context) : base (context)
		{
		}

		public string Message { get; set; }

		readonly System.Collections.Generic.Dictionary<int, Android.Widget.Button> buttons = new System.Collections.Generic.Dictionary<int, Android.Widget.Button> ();

		// The button view of a shown dialog (DialogButtonType: -1 positive, -2 negative, -3 neutral).
		public Android.Widget.Button GetButton (int whichButton)
		{
			if (!buttons.TryGetValue (whichButton, out var button))
				buttons [whichButton] = button = new Android.Widget.Button (Context);
			return button;
		}
		public (string text, EventHandler<DialogClickEventArgs> handler)? PositiveButton { get; set; }
		public (string text, EventHandler<DialogClickEventArgs> handler)? NegativeButton { get; set; }
		public (string text, EventHandler<DialogClickEventArgs> handler)? NeutralButton { get; set; }

		// A button press: its handler runs, then the dialog closes (DialogButtonType: -1 positive, -2 negative, -3 neutral).
		public void Press (int which)
		{
			var button = which == -1 ? PositiveButton : which == -2 ? NegativeButton : NeutralButton;
			if (button == null)
				throw new InvalidOperationException ("The dialog has no such button");
			// A click listener the app put on the button itself (GetButton) replaces the default: the dialog stays.
			if (buttons.TryGetValue (which, out var view) && view.PerformClick ())
				return;
			button.Value.handler?.Invoke (this, new DialogClickEventArgs (which));
			Dismiss ();
		}

		public partial class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;

			public Builder (Context context)
			{
				dialog = new AlertDialog (context);
			}

			public Builder SetTitle (string title) { dialog.SetTitle (title); return this; }
			public Builder SetMessage (string message) { dialog.Message = message; return this; }
			public Builder SetView (View view) { dialog.SetContentView (view); return this; }
			public Builder SetCancelable (bool cancelable) { dialog.SetCancelable (cancelable); return this; }
			public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) { dialog.PositiveButton = (text, handler); return this; }
			public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) { dialog.NegativeButton = (text, handler); return this; }
			public Builder SetNeutralButton (string text, EventHandler<DialogClickEventArgs> handler) { dialog.NeutralButton = (text, handler); return this; }
			public Builder SetPositiveButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton (dialog.Context.Resources.GetString (textId), handler);
			public Builder SetNegativeButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton (dialog.Context.Resources.GetString (textId), handler);
			public Builder SetNeutralButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton (dialog.Context.Resources.GetString (textId), handler);
			public Builder SetTitle (int titleId) => SetTitle (dialog.Context.Resources.GetString (titleId));
			public Builder SetMessage (int messageId) => SetMessage (dialog.Context.Resources.GetString (messageId));

			public AlertDialog Create () => dialog;

			public AlertDialog Show ()
			{
				dialog.Show ();
				return dialog;
			}
		}
	}
}
