// Stand-in for Android.Widget.CompoundButton (Android host): a two-state button.
using System;
using Android.Runtime;

namespace Android.Widget
{
	[Register ("android/widget/CompoundButton", DoNotGenerateAcw = true)]
	public abstract partial class CompoundButton : Button
	{
		protected CompoundButton (Android.Content.Context context) : base (context)
		{
		}

		protected CompoundButton (Android.Content.Context context, Android.Util.IAttributeSet attrs) : base (context, attrs)
		{
		}

		bool isChecked;

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public virtual bool Checked {
			get => isChecked;
			set {
				if (isChecked == value)
					return;
				isChecked = value;
				CheckedChange?.Invoke (this, new CheckedChangeEventArgs (value));
				checkedListener?.OnCheckedChanged (this, value);
			}
		}

		public virtual void Toggle () => Checked = !Checked;

		IOnCheckedChangeListener checkedListener;

		public void SetOnCheckedChangeListener (IOnCheckedChangeListener listener) => checkedListener = listener;

		public partial interface IOnCheckedChangeListener : IJavaObject
		{
			void OnCheckedChanged (CompoundButton buttonView, bool isChecked);
		}

		// A tap toggles the button, then its click listeners run.
		public override bool PerformClick ()
		{
			if (!Enabled)
				return false;
			Toggle ();
			base.PerformClick ();
			return true;
		}

		public partial class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs (bool isChecked)
			{
				IsChecked = isChecked;
			}

			public bool IsChecked { get; }
		}

		protected CompoundButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
