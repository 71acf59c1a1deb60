// Stand-in for Google.Android.Material.Button.MaterialButtonToggleGroup (material): buttons of which one is checked; a
// tap on a child button checks it.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Google.Android.Material.Button
{
	public partial class MaterialButtonToggleGroup : global::Android.Widget.LinearLayout
	{
		public MaterialButtonToggleGroup (Context context) : base (context)
		{
		}

		public MaterialButtonToggleGroup (Context context, IAttributeSet attrs) : base (context)
		{
		}

		public int CheckedButtonId { get; private set; } = -1;

		public event EventHandler<ButtonCheckedEventArgs> ButtonChecked;

		public void Check (int id)
		{
			if (id == CheckedButtonId)
				return;
			var previous = CheckedButtonId;
			CheckedButtonId = id;
			if (previous != -1)
				ButtonChecked?.Invoke (this, new ButtonCheckedEventArgs (this, previous, false));
			ButtonChecked?.Invoke (this, new ButtonCheckedEventArgs (this, id, true));
		}

		public override void AddView (View child)
		{
			base.AddView (child);
			child.Click += (s, e) => Check (child.Id);
		}

		public class ButtonCheckedEventArgs : EventArgs
		{
			public ButtonCheckedEventArgs (MaterialButtonToggleGroup group, int checkedId, bool isChecked)
			{
				Group = group;
				CheckedId = checkedId;
				IsChecked = isChecked;
			}

			public MaterialButtonToggleGroup Group { get; }
			public int CheckedId { get; }
			public bool IsChecked { get; }
			public int P1 => CheckedId;
			public bool P2 => IsChecked;
		}
	}
}
