// Part of the stand-in for Android.Widget.EditText: the selection (at the end) and keyboard settings.
namespace Android.Widget
{
	public partial class EditText
	{
		public int SelectionStart => Length ();
		public int SelectionEnd => Length ();
		public bool ShowSoftInputOnFocus { get; set; } = true;
		public void SetRawInputType (Android.Text.InputTypes type) => InputType = type;
		public void SelectAll () { }
	}
}
