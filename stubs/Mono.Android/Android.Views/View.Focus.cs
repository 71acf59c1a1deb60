// Part of the stand-in for Android.Views.View: focus leaving a view, its root, and the flags and layout calls the
// screens use.
namespace Android.Views
{
	public partial class View
	{
		public bool LongClickable { get; set; }
		public bool Focusable { get; set; }

		public View RootView {
			get {
				View v = this;
				while (v.Parent is View p)
					v = p;
				return v;
			}
		}

		public void ClearFocus ()
		{
			if (!HasFocus)
				return;
			HasFocus = false;
			FocusChange?.Invoke (this, new FocusChangeEventArgs (false, false));
		}

		public void RequestLayout () { }
	}
}
