/*
 * Feeds a list of backup file entries (Dropbox metadata) into a RecyclerView through the
 * selectable base adapter. Each row gets a BackupHolder, which is bound to the entry at its
 * position.
 */
using System;
using System.Collections.Generic;
using Dropbox.Api.Files;
using AndroidX.RecyclerView.Widget;
using SpendingTracker.ViewModels;
using static SpendingTracker.Database.STDatabase;
using Android.Views;

namespace SpendingTracker.Views
{
	class BackupAdapter : SelectableAdapter
	{
		List<Metadata> backups;
		BackupsViewModel viewModel;

		/// <summary>
		/// The list is kept by reference, so the row count and positions follow any later change
		/// the caller makes to it.
		/// </summary>
		public BackupAdapter(MySherlockFragment fragment, List<Metadata> backups, BackupsViewModel viewModel) : base(fragment, false)
		{
			this.backups = backups;
			this.viewModel = viewModel;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(Activity).Inflate(Resource.Layout.backup_row, parent, false);
			return new BackupHolder(view, this, viewModel, viewType);
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int pos)
		{
			var backup = backups[pos];
			((BackupHolder)holder).bindBackup(backup);
		}

		public override int ItemCount
		{
			get
			{
				return backups.Count;
			}
		}

		/// <summary>
		/// Every row uses view type 0, and that value is passed on to each BackupHolder.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			return 0;
		}

		/// <summary>
		/// Returns the raw entry so the holder's restore handler can find it from a stored
		/// position.
		/// </summary>
		public override Object getItem(int position)
		{
			return backups[position];
		}
	}
}
