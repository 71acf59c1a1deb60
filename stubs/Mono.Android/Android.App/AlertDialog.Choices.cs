// Part of the stand-in for Android.App.AlertDialog: single-choice items (a list in the dialog; `dialog N` picks one) and
// listener-form buttons.
using System;
using System.Linq;
using Android.Content;
using Android.Widget;

namespace Android.App
{
	public partial class AlertDialog
	{
		public partial class Builder
		{
			public Builder SetSingleChoiceItems (string [] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
			{
				var list = new ListView (dialog.Context) { Adapter = new ArrayAdapter (dialog.Context, 0, items) };
				list.ItemClick += (s, e) => handler?.Invoke (dialog, new DialogClickEventArgs (e.Position));
				dialog.SetContentView (list);
				return this;
			}

			public Builder SetSingleChoiceItems (IListAdapter adapter, int checkedItem, EventHandler<DialogClickEventArgs> handler)
			{
				var list = new ListView (dialog.Context) { Adapter = adapter };
				list.ItemClick += (s, e) => handler?.Invoke (dialog, new DialogClickEventArgs (e.Position));
				dialog.SetContentView (list);
				return this;
			}

			public Builder SetNegativeButton (string text, IDialogInterfaceOnClickListener listener) =>
				SetNegativeButton (text, (s, e) => listener?.OnClick (dialog, -2));

			public Builder SetPositiveButton (string text, IDialogInterfaceOnClickListener listener) =>
				SetPositiveButton (text, (s, e) => listener?.OnClick (dialog, -1));
		}
	}
}
