/*
 * Binds rows of the health report that need checking. The cow number fills the visible and hidden
 * keys, and the four cell texts come from the record. Cell 2 turns red for a DIM age at or under
 * its threshold, and cell 3 turns red or orange from the health index thresholds. A rumination
 * fluctuation puts a localized alert into both the visible and hidden alert views. The slide
 * menu's Cancel button runs the caller's reset handler, and the add-note entry runs the caller's
 * addNote action.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.ExtensionMethods;
using GALSAZA.Core.Models;
using GALSAZA.Core.Resources;
using GALSAZA.Core.Settings;

namespace HC24Android
{
	public class ToCheckAdapter : ReportAdapter
	{
		private EventHandler _resetAllSlidableRows;
		private Action _addNote;

		public ToCheckAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, bool hasUtilities,
			EventHandler resetAllSlidableRows, Action addNote, Context context) :
			base(layoutInflater, items, layoutResource, hasUtilities, context)
		{
			_resetAllSlidableRows = resetAllSlidableRows;
			_addNote = addNote;
		}

		private void OnAddNote(object sender, EventArgs e)
		{
			_addNote();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = base.GetView(position, convertView, parent);
			var record = (HealthReportRecord)Items[position];

			var dimAge = record.DimAge;
			if (dimAge.HasValue && dimAge.Value <= LocalSettings.Configuration.HealthReportDimThreshold)
			{
				Cell2Value.SetTextColor(Application.Context.Resources.GetColor(Resource.Color.item_red));
			}

			var healthIndex = record.HealthIndex;
			// Unlike the fresh-cow rows, an index of 0 is not skipped and is compared like any
			// other value, so with a positive low threshold it shows red. A null index fails
			// HasValue in both branches and changes nothing.
			if ((healthIndex.GetValueOrDefault() < LocalSettings.Configuration.HealthIndexLowTreshold) && healthIndex.HasValue)
			{
				Cell3Value.SetTextColor(Application.Context.Resources.GetColor(Resource.Color.item_red));				
			} 
			else if ((healthIndex.GetValueOrDefault() < LocalSettings.Configuration.HealthIndexHighTreshold) && healthIndex.HasValue)
			{
				Cell3Value.SetTextColor(Application.Context.Resources.GetColor(Resource.Color.item_orange));
			}

			// The hidden alert view mirrors the visible one so the text can be read back from the
			// row.
			if (record.HasRuminationFluctuation)
			{
				var alert = LocalizationFactory.GetInstance().RumFluctuationText;
				KeyAlert.Text = alert;
				view.FindViewById<TextView>(Resource.Id.listItemHiddenKeyAlert).Text = alert;
			}

			Key.Text = record.CowNumber;
			view.FindViewById<TextView>(Resource.Id.listItemHiddenKey).Text = record.CowNumber; ;
			Cell1Value.Text = record.Cell1ValueText;
			Cell2Value.Text = record.Cell2ValueText;
			Cell3Value.Text = record.Cell3ValueText;
			Cell4Value.Text = record.Cell4ValueText;

			var button = view.FindViewById<Button>(Resource.Id.buttonCancel);
			button.Text = LocalizationFactory.GetInstance().CancelText;
			// Handlers are detached before attaching so a recycled row keeps exactly one
			// subscription to each.
			button.Click -= _resetAllSlidableRows;
			button.Click += _resetAllSlidableRows;

			var addNoteButton = view.FindViewById<TextView>(Resource.Id.menuFreshRecordItemAddNoteText);
			addNoteButton.Click -= OnAddNote;
			addNoteButton.Click += OnAddNote;
			addNoteButton.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.add_note_icon, 0, 0, 0);
			addNoteButton.Text = LocalizationFactory.GetInstance().AddNoteText;
			
			return view;
		}
	}
}
