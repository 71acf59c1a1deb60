// Java side of com.garlatix.materialdialogs.customview.DialogCustomViewExtKt (material-dialogs 3.x): a custom view.
namespace JavaSide.MaterialDialogs
{
	[JavaClass ("com/garlatix/materialdialogs/customview/DialogCustomViewExtKt")]
	public static class DialogCustomViewExtKt
	{
		public static MaterialDialog customView (MaterialDialog d, object viewRes, object view, bool scrollable, bool noVerticalPadding, bool horizontalPadding, bool dialogWrapContent)
		{
			d.CustomView = view;
			return d;
		}

		public static object getCustomView (MaterialDialog d) => d.CustomView;
	}
}
