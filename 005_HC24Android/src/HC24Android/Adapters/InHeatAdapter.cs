/*
 * Binds in-heat report rows. The cow number goes into the visible and hidden keys, a localized DNB
 * alert appears for do-not-breed records, and cell 3 is coloured by hours to AI. The slide menu
 * always gets a Cancel button tied to the caller's reset handler. When SetAI actions are allowed,
 * it also gets an add-note entry and a SetAI entry; otherwise the SetAI slot becomes the add-note
 * entry. A SetAI click hands the row's cow number, read back from the hidden key, to the caller's
 * setAI action.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.ExtensionMethods;
using GALSAZA.Core.Managers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Resources;
using GALSAZA.Core.Settings;
using Object = System.Object;

namespace HC24Android
{
	public class InHeatAdapter : ReportAdapter
	{
		private EventHandler _resetAllSlidableRows;
		private Action<string> _setAI;
		private Action _addNote;

		public InHeatAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, bool hasUtilities,
			EventHandler resetAllSlidableRows, Action addNote, Action<string> setAI, Context context) :
			base(layoutInflater, items, layoutResource, hasUtilities, context)
		{
			_resetAllSlidableRows = resetAllSlidableRows;
			_setAI = setAI;
			_addNote = addNote;
		}

		private void OnSetAI(object sender, EventArgs e)
		{
			// Walks up from the clicked view to the row's menuItemLayout container. The clicked
			// view must have such an ancestor, or the walk reaches a null or non-View parent and
			// throws.
			var parent = (View) sender;
			while (parent.Id != Resource.Id.menuItemLayout)
			{
				parent = (View)parent.Parent;
			}
			// The hidden key holds the cow number written in GetView, which ties the click to its
			// own row even on recycled views.
			var keyView = parent.FindViewById<TextView>(Resource.Id.listItemHiddenKey);
			_setAI(keyView.Text);
		}

		private void OnAddNote(object sender, EventArgs e)
		{
			_addNote();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = base.GetView(position, convertView, parent);
			var record = (HeatReportRecord)Items[position];

			// A null DoNotBreed counts as false. The else branch clears both alert views so a
			// recycled row does not keep the previous cow's alert.
			if (record.DoNotBreed.GetValueOrDefault(false))
			{
				var alert = LocalizationFactory.GetInstance().DNBText;
				KeyAlert.Text = alert;
				view.FindViewById<TextView>(Resource.Id.listItemHiddenKeyAlert).Text = alert;
			}
			else
			{
				var alert = "";
				KeyAlert.Text = alert;
				view.FindViewById<TextView>(Resource.Id.listItemHiddenKeyAlert).Text = alert;
			}
			Key.Text = record.CowNumber;
			view.FindViewById<TextView>(Resource.Id.listItemHiddenKey).Text = record.CowNumber; ;
			Cell1Value.Text = record.Cell1ValueText;
			Cell2Value.Text = record.Cell2ValueText;
			Cell3Value.Text = record.Cell3ValueText;
			Cell4Value.Text = record.Cell4ValueText;

			var hoursToAi = record.HoursToAi;
			// Examples: 30 or 5 hours give item_green, 12 gives HC_Orange_ADA, and 0, 1 or
			// anything else below 2 falls through to item_orange.
			if (hoursToAi > 23 || (hoursToAi >= 2 && hoursToAi <= 7))
			{
				Cell3Value.SetTextColor((view.Resources.GetColor(Resource.Color.item_green)));
			}
			else if (hoursToAi >= 8 && hoursToAi <= 23)
			{
				Cell3Value.SetTextColor(view.Resources.GetColor(Resource.Color.HC_Orange_ADA));
			}
			else
			{
				Cell3Value.SetTextColor(view.Resources.GetColor(Resource.Color.item_orange));
			}

			var button = view.FindViewById<Button>(Resource.Id.buttonCancel);
			button.Text = LocalizationFactory.GetInstance().CancelText;
			button.Click -= _resetAllSlidableRows;
			button.Click += _resetAllSlidableRows;

			// Without an allowed SetAI action, the SetAI view is relabelled and wired as the
			// single add-note entry.
			if (NavigationManager.GetAllowedActions(GeneralActions.SetAI).Count > 0)
			{
				var addNoteButton = view.FindViewById<TextView>(Resource.Id.menuInHeatItemAddNoteText);
				addNoteButton.Click -= OnAddNote;
				addNoteButton.Click += OnAddNote;
				addNoteButton.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.add_note_icon, 0, 0, 0);
				addNoteButton.Text = LocalizationFactory.GetInstance().AddNoteText;

				var setAIButton = view.FindViewById<TextView>(Resource.Id.menuInHeatItemSetAiText);
				setAIButton.Click -= OnSetAI;
				setAIButton.Click += OnSetAI;
				setAIButton.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.delivery_icon, 0, 0, 0);
				setAIButton.Text = LocalizationFactory.GetInstance().AIText;
			}
			else
			{
				var addNoteButton = view.FindViewById<TextView>(Resource.Id.menuInHeatItemSetAiText);
				addNoteButton.Click -= OnAddNote;
				addNoteButton.Click += OnAddNote;
				addNoteButton.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.add_note_icon, 0, 0, 0);
				addNoteButton.Text = LocalizationFactory.GetInstance().AddNoteText;
			}

			return view;
		}
	}
}
