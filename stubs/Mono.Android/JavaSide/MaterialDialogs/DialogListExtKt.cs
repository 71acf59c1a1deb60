// Java side of com.garlatix.materialdialogs.list.DialogListExtKt (material-dialogs 3.x): a plain list of items.
using System.Collections.Generic;

namespace JavaSide.MaterialDialogs
{
	[JavaClass ("com/garlatix/materialdialogs/list/DialogListExtKt")]
	public static class DialogListExtKt
	{
		public static MaterialDialog listItems (MaterialDialog d, object res, IList<object> items, int [] disabledIndices, bool waitForPositiveButton, object selection)
		{
			d.SetList (items, disabledIndices, -1, waitForPositiveButton, selection, false);
			return d;
		}

		public static MaterialDialog updateListItems (MaterialDialog d, object res, IList<object> items, int [] disabledIndices, object selection) =>
			listItems (d, res, items, disabledIndices, false, selection);
	}
}
