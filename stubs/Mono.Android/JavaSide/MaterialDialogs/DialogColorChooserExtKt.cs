// Java side of com.garlatix.materialdialogs.color.DialogColorChooserExtKt (material-dialogs color 3.x): a colour
// chooser over the given colours (sub-colours are not offered by the headless dialog).
namespace JavaSide.MaterialDialogs
{
	[JavaClass ("com/garlatix/materialdialogs/color/DialogColorChooserExtKt")]
	public static class DialogColorChooserExtKt
	{
		public static MaterialDialog colorChooser (MaterialDialog d, int [] colors, object [] subColors, Java.Lang.Integer initialSelection, bool waitForPositiveButton, bool allowCustomArgb, bool showAlphaSelector, bool changeActionButtonsColor, object selection)
		{
			d.SetColors (colors, initialSelection, waitForPositiveButton, selection);
			return d;
		}
	}
}
