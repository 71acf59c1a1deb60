using System.Collections.Generic;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.Callbacks;
using GarlaTix.MaterialDialogs.List;
using Java.Lang;
using Kotlin.Jvm.Functions;
using Xunit;
using Model = JavaSide.MaterialDialogs.MaterialDialog;

namespace Enterprise.Tests.Bindings
{
	public class MaterialDialogTests
	{
		class Callback : Java.Lang.Object, IFunction1, IFunction3
		{
			public readonly List<Java.Lang.Object> Dialogs = new List<Java.Lang.Object> ();
			public int Index = -1;
			public string Text;

			public Java.Lang.Object Invoke (Java.Lang.Object p0)
			{
				Dialogs.Add (p0);
				return null;
			}

			public Java.Lang.Object Invoke (Java.Lang.Object p0, Java.Lang.Object p1, Java.Lang.Object p2)
			{
				Dialogs.Add (p0);
				Index = (p1 as Integer).IntValue ();
				Text = p2.ToString ();
				return null;
			}
		}

		static IList<ICharSequence> Items (params string[] items) => System.Array.ConvertAll (items, i => (ICharSequence) new String (i));

		static Model Shown (MaterialDialog dialog) => (Model) JavaSide.Vm.FromHandle (dialog.Handle);

		[Fact]
		public void Choosing_a_single_choice_item_calls_back_with_index_and_text_then_dismisses()
		{
			var chosen = new Callback ();
			var dismissed = new Callback ();
			var dialog = new MaterialDialog (Android.App.Application.Context, MaterialDialog.DEFAULT_BEHAVIOR)
				.Title (null, "Time Period")
				.Message (null, "Show spending for");
			DialogSingleChoiceExtKt.ListItemsSingleChoice (dialog, null, Items ("Daily", "Weekly", "Monthly"), new int[0], 1, false, chosen);
			DialogCallbackExtKt.OnDismiss (dialog, dismissed);
			dialog.Show ();

			var shown = Shown (dialog);
			Assert.True (shown.IsShowing);
			Assert.Equal ("Time Period", shown.Title);
			Assert.Equal ("Show spending for", shown.Message);
			Assert.Equal (new[] { "Daily", "Weekly", "Monthly" }, shown.Items);
			Assert.True (DialogSingleChoiceExtKt.IsItemChecked (dialog, 1));

			shown.Choose (2);

			Assert.Same (dialog, Assert.Single (chosen.Dialogs));
			Assert.Equal (2, chosen.Index);
			Assert.Equal ("Monthly", chosen.Text);
			Assert.Same (dialog, Assert.Single (dismissed.Dialogs));
			Assert.False (shown.IsShowing);
		}

		[Fact]
		public void Pressing_a_button_calls_only_its_callback_and_dismisses()
		{
			var yes = new Callback ();
			var no = new Callback ();
			var dialog = new MaterialDialog (Android.App.Application.Context, MaterialDialog.DEFAULT_BEHAVIOR)
				.Title (null, "Query")
				.Message (null, "Delete this account?", null)
				.PositiveButton (null, "Yes", yes)
				.NegativeButton (null, "No", no)
				.Cancelable2 (false);
			dialog.Show2 ();
			var shown = Shown (dialog);

			Assert.Equal ("Yes", shown.Buttons["positive"]);
			Assert.Equal ("No", shown.Buttons["negative"]);
			Assert.False (dialog.Cancelable);
			shown.Cancel ();
			Assert.True (shown.IsShowing);

			shown.Press ("negative");

			Assert.Empty (yes.Dialogs);
			Assert.Same (dialog, Assert.Single (no.Dialogs));
			Assert.False (shown.IsShowing);
		}

		[Fact]
		public void A_list_waiting_for_the_positive_button_calls_back_on_the_press()
		{
			var chosen = new Callback ();
			var dialog = new MaterialDialog (Android.App.Application.Context, MaterialDialog.DEFAULT_BEHAVIOR)
				.Title (null, "Export As")
				.PositiveButton (null, "OK", null)
				.ListItems (null, Items ("PDF", "CSV"), new int[0], true, chosen);
			dialog.Show ();
			var shown = Shown (dialog);

			shown.Choose (1);
			Assert.Equal (-1, chosen.Index);
			Assert.True (shown.IsShowing);

			shown.Press ("positive");
			Assert.Equal (1, chosen.Index);
			Assert.Equal ("CSV", chosen.Text);
			Assert.False (shown.IsShowing);
		}
	}
}
