// Java side of com.garlatix.materialdialogs.ModalDialog (material-dialogs 3.x): the default DialogBehavior. The
// headless dialog draws nothing, so its methods are not needed.
namespace JavaSide.MaterialDialogs
{
	[JavaClass ("com/garlatix/materialdialogs/ModalDialog", "com/garlatix/materialdialogs/DialogBehavior")]
	public sealed class ModalDialog
	{
	}
}
