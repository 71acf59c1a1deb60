// Stand-in for Android.Widget.RadioGroup: of its radio buttons one is checked; CheckedChange tells which.
using System;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class RadioGroup : LinearLayout
	{
		bool updating;

		public RadioGroup (Context context) : base (context)
		{
		}

		public RadioGroup (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public int CheckedRadioButtonId { get; private set; } = -1;

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public override void AddView (View child, int index)
		{
			base.AddView (child, index);
			if (child is RadioButton radio)
				radio.CheckedChange += (s, e) => {
					if (e.IsChecked && !updating)
						Check (radio.Id);
				};
		}

		public void Check (int id)
		{
			updating = true;
			foreach (var radio in Buttons ())
				radio.Checked = radio.Id == id;
			updating = false;
			if (CheckedRadioButtonId == id)
				return;
			CheckedRadioButtonId = id;
			CheckedChange?.Invoke (this, new CheckedChangeEventArgs (this, id));
		}

		public void ClearCheck () => Check (-1);

		System.Collections.Generic.IEnumerable<RadioButton> Buttons () =>
			Enumerable.Range (0, ChildCount).Select (GetChildAt).OfType<RadioButton> ();

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs (RadioGroup group, int checkedId)
			{
				Group = group;
				CheckedId = checkedId;
			}

			public RadioGroup Group { get; }
			public int CheckedId { get; }
		}
	}
}
