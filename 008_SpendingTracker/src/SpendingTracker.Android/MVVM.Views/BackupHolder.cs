/*
 * Shows one backup row: its name, a label for its origin, a restore button, and a highlight when
 * the row is selected. Taps and long presses go to the shared selectable adapter. The restore
 * button keeps the row position in its tag, looks the entry up through the adapter, then runs the
 * view model's selection and restore commands in that order. bindBackup must run before clicks do
 * anything, because OnClick ignores a holder whose backup is still null.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Dropbox.Api.Files;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using SpendingTracker.ViewModels;
using SpendingTracker.Utilities;
using Android.Graphics;
using static SpendingTracker.Database.STDatabase;

namespace SpendingTracker.Views
{
	class BackupHolder : RecyclerView.ViewHolder, View.IOnClickListener, View.IOnLongClickListener

	{
		SelectableAdapter selectableAdapter;
		BackupsViewModel viewModel;
		int viewType;

		Metadata backup;

		TextView name;
		TextView source;
		Button restore;

		public BackupHolder(View itemView, SelectableAdapter selectableAdapter, BackupsViewModel viewModel, int viewType) : base(itemView)
		{
			this.selectableAdapter = selectableAdapter;
			this.viewModel = viewModel;
			this.viewType = viewType;

			// get the views
			name = (TextView)itemView.FindViewById(Resource.Id.name);
			source = itemView.FindViewById<TextView>(Resource.Id.source);
			restore = (Button)itemView.FindViewById(Resource.Id.restore);

			// add listeners
			itemView.SetOnClickListener(this);
			itemView.SetOnLongClickListener(this);
		}

		public void bindBackup(Metadata backup)
		{
			this.backup = backup;

			name.Text = backup.Name;

			// When every backup comes from Android, the origin label is hidden and the name gets
			// 8dp top and bottom margins instead.
			if (viewModel.AllAndroid)
			{
				source.Visibility = ViewStates.Gone;
				((LinearLayout.LayoutParams)name.LayoutParameters).TopMargin = Utils.getDP(8f);
				((LinearLayout.LayoutParams)name.LayoutParameters).BottomMargin = Utils.getDP(8f);
			}
			else
			{
				// A source other than these three leaves the label with whatever text it had from
				// this holder's previous binding.
				switch (BackupsViewModel.getSource(backup.PathDisplay))
				{
					case Source.Android:
						source.Text = "Android";
						break;
					case Source.Windows:
						source.Text = "Windows";
						break;
					case Source.iOS:
						source.Text = "Apple";
						break;
				}
			}

			// Tag takes a Java object, so the position is stored as a Java string, and the handler
			// parses it back with Convert.ToInt32.
			restore.Tag = new Java.Lang.String(BindingAdapterPosition.ToString());
			// Removing the handler before adding it stops a recycled holder from collecting
			// handlers, which would run restore once for each earlier bind.
			restore.Click -= restore_Click;
			restore.Click += restore_Click;

			// The highlight follows the adapter's selected list, so rebinding a recycled row
			// restores or clears its selected look.
			if (selectableAdapter.getSelectedItems().Contains(backup))
			{
				ItemView.SetBackgroundResource(Resource.Color.multi_chosen_light);
				name.SetTextColor(Utils.getColour(Resource.Color.st_orange));
			}
			else
			{
				ItemView.SetBackgroundResource(Resource.Drawable.list_selector);
				name.SetTextColor(Utils.getColour(Resource.Color.text_default));
			}
		}

		public void OnClick(View v)
		{
			if (backup != null)
			{
				name.SetTextColor(Utils.getColour(Resource.Color.st_orange));

				// Outside selection mode, a tap only recolours the name.
				if (selectableAdapter.IsSelecting)
				{
					selectableAdapter.OnSelected(BindingAdapterPosition);
				}
			}
		}

		public bool OnLongClick(View v)
		{
			return selectableAdapter.OnLongClick(v, BindingAdapterPosition);
		}

		//---------Events-----------------------------------------------------

		private void restore_Click(object sender, EventArgs e)
		{
			var item = (Java.Lang.String)((Button)sender).Tag;
			string index = item.ToString();
			var backup = (Metadata)selectableAdapter.getItem(Convert.ToInt32(index));
			Utils.logDebug(backup.Name);

			// The selection is set before restore so that the restore command acts on exactly this
			// one entry.
			viewModel.SelectionCommand.Execute(new List<Object>() { backup });
			viewModel.RestoreCommand.Execute(null);
		}
	}
}
