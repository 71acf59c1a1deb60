/*
 * Binds rows for cows without a recent ID. The cow number fills the visible and hidden keys, cell
 * 1 takes its text from the record, cell 2 shows the last ID time in short time form, and cell 3
 * shows the hours since the last ID. The slide menu's Cancel button runs the caller's reset
 * handler. When Notes actions are allowed, the menu gets both an add-note entry and a set-tag
 * entry; otherwise the set-tag slot is reused as the add-note entry.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Managers;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ExtensionMethods;
using GALSAZA.Core.Models;
using GALSAZA.Core.Resources;


namespace HC24Android
{
	public class NoIDAdapter : ReportAdapter
	{
		private EventHandler _resetAllSlidableRows;
		private Action _addNote;
		private Action _setTag;

		public NoIDAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, bool hasUtilities,
			EventHandler resetAllSlidableRows, Action addNote, Action setTag, Context context) :
			base(layoutInflater, items, layoutResource, hasUtilities, context)
		{
			_resetAllSlidableRows = resetAllSlidableRows;
			_addNote = addNote;
			_setTag = setTag;
		}

		/// <summary>
		/// Runs the caller's setTag action with no arguments, so unlike the in-heat SetAI handler
		/// it does not read the row's hidden key.
		/// </summary>
		private void OnSetTag(object sender, EventArgs e)
		{
			_setTag();
		}

		private void OnAddNote(object sender, EventArgs e)
		{
			_addNote();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = base.GetView(position, convertView, parent);
			var record = (NoIdCowReportRecord)Items[position];
		
			Key.Text = record.CowNumber;
			var t = view.FindViewById<TextView>(Resource.Id.listItemHiddenKey);
			t.Text = record.CowNumber;
			Cell1Value.Text = record.Cell1ValueText;
			Cell2Value.Text = record.LastIdTime.ToShortTimeString();
			// A missing hour count is shown as "0" rather than left blank.
			Cell3Value.Text = record.HoursFromLastId.GetValueOrDefault(0).ToString();

			var button = view.FindViewById<Button>(Resource.Id.buttonCancel);
			button.Text = LocalizationFactory.GetInstance().CancelText;
			button.Click -= _resetAllSlidableRows;
			button.Click += _resetAllSlidableRows;

			if (NavigationManager.GetAllowedActions(GeneralActions.Notes).Count > 0)
			{
				var addNoteItem = view.FindViewById<TextView>(Resource.Id.menuNoIDItemAddNoteText);
				addNoteItem.Click -= OnAddNote;
				addNoteItem.Click += OnAddNote;
				addNoteItem.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.add_note_icon, 0, 0, 0);
				addNoteItem.Text = LocalizationFactory.GetInstance().AddNoteText;

				var setTagButton = view.FindViewById<TextView>(Resource.Id.menuNoIDItemSetTagText);
				setTagButton.Click -= OnSetTag;
				setTagButton.Click += OnSetTag;
				setTagButton.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.tagicon, 0, 0, 0);
				setTagButton.Text = LocalizationFactory.GetInstance().SetSCRTagText;
			}
			else
			{
				// Same view id as the set-tag entry above, so that slot now shows the add-note
				// text and icon and runs the add-note callback.
				var addNoteItem = view.FindViewById<TextView>(Resource.Id.menuNoIDItemSetTagText);
				addNoteItem.Click -= OnAddNote;
				addNoteItem.Click += OnAddNote;
				addNoteItem.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.add_note_icon, 0, 0, 0);
				addNoteItem.Text = LocalizationFactory.GetInstance().AddNoteText;
			}
				 
			return view;
		}
	}
}
