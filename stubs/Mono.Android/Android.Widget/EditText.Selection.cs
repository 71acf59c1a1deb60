// Part of the stand-in for Android.Widget.EditText: the cursor (always at the end of the text).
namespace Android.Widget
{
	public partial class EditText
	{
		public void SetSelection (int index) { }
	}
}
