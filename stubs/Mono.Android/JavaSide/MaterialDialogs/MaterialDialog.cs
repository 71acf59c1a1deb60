// Java side of com.garlatix.materialdialogs.MaterialDialog (afollestad material-dialogs core 3.x, renamed): a headless
// dialog model (title, message, 3 buttons, plain or single-choice list, colour chooser, custom view, cancelable,
// show/dismiss callbacks). Shown, it is the screen's open dialog (JavaSide.Screen); Press and Choose are what the
// user does on it, and call the app's kotlin Function1/2/3 callbacks as material-dialogs does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace JavaSide.MaterialDialogs
{
	[JavaClass ("com/garlatix/materialdialogs/MaterialDialog", "android/app/Dialog")]
	public sealed class MaterialDialog
	{
		const string Function1 = "(Ljava/lang/Object;)Ljava/lang/Object;";
		static object defaultBehavior = new ModalDialog ();
		readonly Dictionary<string, List<object>> listeners = new Dictionary<string, List<object>> ();
		object itemSelection, colorSelection;
		bool waitForPositiveButton;

		public MaterialDialog (object windowContext, object dialogBehavior)
		{
			WindowContext = windowContext;
		}

		public object WindowContext { get; }
		public string Title { get; private set; }
		public string Message { get; private set; }
		public Dictionary<string, string> Buttons { get; } = new Dictionary<string, string> ();
		public List<string> Items { get; private set; }
		public bool SingleChoice { get; private set; }
		public int CheckedIndex { get; set; } = -1;
		public int [] DisabledIndices { get; private set; }
		public int [] Colors { get; private set; }
		public int? CheckedColor { get; private set; }
		public object CustomView { get; set; }
		public bool Cancelable { get; private set; } = true;
		public bool AutoDismiss { get; private set; } = true;
		public bool IsShowing { get; private set; }

		public static object getDEFAULT_BEHAVIOR () => defaultBehavior;

		public bool getCancelable () => Cancelable;

		public MaterialDialog title (object res, string text) { Title = text; return this; }
		public MaterialDialog message (object res, object text, object applySettings) { Message = text?.ToString (); return this; }
		public MaterialDialog positiveButton (object res, object text, object click) => Button ("positive", text, click);
		public MaterialDialog negativeButton (object res, object text, object click) => Button ("negative", text, click);
		public MaterialDialog neutralButton (object res, object text, object click) => Button ("neutral", text, click);
		public MaterialDialog cancelable2 (bool cancelable) { Cancelable = cancelable; return this; }

		MaterialDialog Button (string which, object text, object click)
		{
			Buttons [which] = text?.ToString ();
			return click == null ? this : On (which, click);
		}

		internal MaterialDialog On (string evt, object callback)
		{
			if (!listeners.TryGetValue (evt, out var list))
				listeners [evt] = list = new List<object> ();
			list.Add (callback);
			return this;
		}

		void Fire (string evt)
		{
			if (listeners.TryGetValue (evt, out var list))
				foreach (var callback in list.ToArray ())
					Vm.Call (null, callback, "invoke", Function1, this);
		}

		internal void SetList (IList<object> items, int [] disabledIndices, int initialSelection, bool waitForPositiveButton, object selection, bool singleChoice)
		{
			Items = items.Select (i => i?.ToString ()).ToList ();
			DisabledIndices = disabledIndices ?? new int [0];
			CheckedIndex = initialSelection;
			SingleChoice = singleChoice;
			this.waitForPositiveButton = waitForPositiveButton;
			itemSelection = selection;
		}

		internal void SetColors (int [] colors, Java.Lang.Integer initialSelection, bool waitForPositiveButton, object selection)
		{
			Colors = colors;
			CheckedColor = initialSelection?.IntValue ();
			this.waitForPositiveButton = waitForPositiveButton;
			colorSelection = selection;
		}

		public void show2 () => show ();

		public void show ()
		{
			Fire ("preShow");
			IsShowing = true;
			Screen.OpenDialog = this;
			Fire ("show");
		}

		public void dismiss ()
		{
			if (!IsShowing)
				return;
			IsShowing = false;
			Screen.Close (this);
			Fire ("dismiss");
		}

		public void cancel ()
		{
			Fire ("cancel");
			dismiss ();
		}

		// The user presses the positive, negative or neutral button.
		public void Press (string which)
		{
			if (!Buttons.ContainsKey (which))
				throw new InvalidOperationException ($"The dialog has no {which} button");
			Fire (which);
			if (which == "positive" && waitForPositiveButton)
				Select ();
			if (AutoDismiss)
				dismiss ();
		}

		// The user taps item (or colour) number index.
		public void Choose (int index)
		{
			if (Colors != null)
				CheckedColor = Colors [index];
			else if (DisabledIndices.Contains (index))
				return;
			else
				CheckedIndex = index;
			if (waitForPositiveButton && Buttons.Count > 0)
				return;
			Select ();
			if (AutoDismiss && Buttons.Count == 0)
				dismiss ();
		}

		// The user presses back or taps outside.
		public void Cancel ()
		{
			if (Cancelable)
				cancel ();
		}

		void Select ()
		{
			if (Colors != null && CheckedColor.HasValue && colorSelection != null)
				Vm.Call (null, colorSelection, "invoke", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;", this, new Java.Lang.Integer (CheckedColor.Value));
			else if (Items != null && CheckedIndex >= 0 && itemSelection != null)
				Vm.Call (null, itemSelection, "invoke", "(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;", this, new Java.Lang.Integer (CheckedIndex), Items [CheckedIndex]);
		}
	}
}
