/*
 * Binds distress report rows. The cow number is written to both the visible key and the hidden key
 * view, and the four cell texts come from the record. The slide menu gets a localized Cancel
 * button that runs the caller's reset handler and an add-note entry that runs the caller's addNote
 * action. No cell colouring is applied.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.ExtensionMethods;
using GALSAZA.Core.Models;
using GALSAZA.Core.Resources;
using GALSAZA.Core.Settings;

namespace HC24Android
{
	public class InStressAdapter : ReportAdapter
	{
		private EventHandler _resetAllSlidableRows;
		private Action _addNote;

		public InStressAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, bool hasUtilities,
			EventHandler resetAllSlidableRows, Action addNote, Context context) :
			base(layoutInflater, items, layoutResource, hasUtilities, context)
		{
			_resetAllSlidableRows = resetAllSlidableRows;
			_addNote = addNote;
		}

		/// <summary>
		/// Calls the caller's action without arguments; no row or cow number is passed.
		/// </summary>
		private void OnAddNote(object sender, EventArgs e)
		{
			_addNote();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = base.GetView(position, convertView, parent);
			var record = (DistressReportRecord)Items[position];

			Key.Text = record.CowNumber;
			var s = view.FindViewById<TextView>(Resource.Id.listItemHiddenKey);
			s.Text = record.CowNumber;
			Cell1Value.Text = record.Cell1ValueText;
			Cell2Value.Text = record.Cell2ValueText;
			Cell3Value.Text = record.Cell3ValueText;
			Cell4Value.Text = record.Cell4ValueText;

			var button = view.FindViewById<Button>(Resource.Id.buttonCancel);
			button.Text = LocalizationFactory.GetInstance().CancelText;
			// Detaching first keeps a recycled row at one subscription, so one click runs the
			// handler once.
			button.Click -= _resetAllSlidableRows;
			button.Click += _resetAllSlidableRows;

			var addNoteButton = view.FindViewById<TextView>(Resource.Id.menuInStressIDItemAddNoteText);
			addNoteButton.Click -= OnAddNote;
			addNoteButton.Click += OnAddNote;
			addNoteButton.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.add_note_icon, 0, 0, 0);
			addNoteButton.Text = LocalizationFactory.GetInstance().AddNoteText;
			return view;
		}
	}
}
