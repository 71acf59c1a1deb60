// Part of the stand-in for Android.Widget.RadioButton: a tap checks it (never unchecks; its RadioGroup unchecks the others).
namespace Android.Widget
{
	public partial class RadioButton
	{
		public override void Toggle ()
		{
			if (!Checked)
				Checked = true;
		}
	}
}
