// Java side of com.garlatix.materialdialogs.list.DialogSingleChoiceExtKt (material-dialogs 3.x): a single-choice list.
using System.Collections.Generic;

namespace JavaSide.MaterialDialogs
{
	[JavaClass ("com/garlatix/materialdialogs/list/DialogSingleChoiceExtKt")]
	public static class DialogSingleChoiceExtKt
	{
		public static MaterialDialog listItemsSingleChoice (MaterialDialog d, object res, IList<object> items, int [] disabledIndices, int initialSelection, bool waitForPositiveButton, object selection)
		{
			d.SetList (items, disabledIndices, initialSelection, waitForPositiveButton, selection, true);
			return d;
		}

		public static MaterialDialog updateListItemsSingleChoice (MaterialDialog d, object res, IList<object> items, int [] disabledIndices, object selection) =>
			listItemsSingleChoice (d, res, items, disabledIndices, d.CheckedIndex, false, selection);

		public static void checkItem (MaterialDialog d, int index) => d.CheckedIndex = index;
		public static void uncheckItem (MaterialDialog d, int index) => d.CheckedIndex = d.CheckedIndex == index ? -1 : d.CheckedIndex;
		public static void toggleItemChecked (MaterialDialog d, int index) => d.CheckedIndex = d.CheckedIndex == index ? -1 : index;
		public static bool isItemChecked (MaterialDialog d, int index) => d.CheckedIndex == index;
	}
}
