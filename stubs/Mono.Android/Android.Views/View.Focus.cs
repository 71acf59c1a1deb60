// Part of the stand-in for Android.Views.View: focus leaving a view, its root, and the flags and layout calls the
// screens use.
namespace Android.Views
{
	public partial class View
	{
		public void ClearFocus ()
		{
			if (!HasFocus)
				return;
			HasFocus = false;
			FocusChange?.Invoke (this, new FocusChangeEventArgs (false, false));
		}
	}
}
