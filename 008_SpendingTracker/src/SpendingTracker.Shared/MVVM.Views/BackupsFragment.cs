/*
 * Screen for Dropbox backups. OnCreate builds a BackupsViewModel and listens to its property
 * changes and to DropboxLinkedSignal. On each resume or link signal, refreshState hides every
 * control, awaits the view model's initialise, then shows the link prompt, backup button and list
 * according to CanLogin, CanCreate and ShowBackups. Property changes are handled on the UI thread
 * and update the busy overlay and control visibility; a "Backups" change installs a fresh
 * BackupAdapter. Multi-select uses a nested callback that passes the selected entries to the view
 * model and runs DeleteCommand.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.View;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Messages;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using AndroidHUD;
using GarlaTix.MaterialDialogs;
using Dropbox.Api.Files;
using com.dropbox.core.android;
using SpendingTracker.Services;
using System.Threading.Tasks;
using ActionMode = AndroidX.AppCompat.View.ActionMode;

namespace SpendingTracker.Views
{
	public class BackupsFragment : MySherlockFragment, SelectableFragment
	{
		private BackupsViewModel viewModel;

		private RecyclerView recyclerView;
		private BackupAdapter adapter;

		private Button link;
		private Button backup;
		private TextView prompt;
		private TextView installDropbox;
		private IMenuItem unlinkItem;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			viewModel = new BackupsViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);
			viewModel.PropertyChanged += viewModel_PropertyChanged;

			// Paired with the Unregister call in OnDestroy, so the messenger stops calling this
			// fragment once it is destroyed.
			Messenger.Default.Register<DropboxLinkedSignal>(this, async (action) => dropboxLinked());
			HasOptionsMenu = true;
		}

		public override void OnDestroy()
		{
			Messenger.Default.Unregister<DropboxLinkedSignal>(this);
			viewModel.PropertyChanged -= viewModel_PropertyChanged;
			base.OnDestroy();
		}

		public override async void OnResume()
		{
			base.OnResume();
			await refreshState();
		}

		private async void dropboxLinked()
		{
			await refreshState();
		}

		private async Task refreshState()
		{
			// Busy is set first to show the wait overlay. This method clears it only when no list
			// is loaded or the fragment has gone; otherwise it stays set while refreshBackups
			// runs.
			viewModel.Busy = true;

			// Hide things while we update
			link.Visibility = ViewStates.Gone;
			prompt.Visibility = ViewStates.Gone;
			installDropbox.Visibility = ViewStates.Gone;
			backup.Visibility = ViewStates.Gone;
			recyclerView.Visibility = ViewStates.Gone;

			var ok = await viewModel.initialise();

			// A failed initialise only shows a warning; the method still lays out the controls
			// from whatever state the view model reports.
			if (!ok)
			{
				var msg = "There seems to be a problem with the link to Dropbox. Please try linking again.";
				ViewModelLocator.AlertService.showAsync(msg, AlertType.Warning);
			}

			// The await can finish after the fragment has lost its view or activity, so in that
			// case it only clears Busy and stops.
			if (viewModel == null || View == null || Activity == null)
			{
				if (viewModel != null)
				{
					viewModel.Busy = false;
				}
				return;
			}
			
			link.Visibility = viewModel.CanLogin ? ViewStates.Visible : ViewStates.Gone;
			prompt.Visibility = viewModel.CanLogin ? ViewStates.Visible : ViewStates.Gone;
			// The install-Dropbox text stays hidden on every path here.
			installDropbox.Visibility = ViewStates.Gone;
			backup.Visibility = viewModel.CanCreate ? ViewStates.Visible : ViewStates.Gone;
			recyclerView.Visibility = viewModel.ShowBackups ? ViewStates.Visible : ViewStates.Gone;

			// unlinkItem is set only after the options menu has been built, so the menu is redrawn
			// only if it exists.
			if (unlinkItem != null)
			{
				((AppCompatActivity)Activity).InvalidateOptionsMenu();
			}


			if (viewModel.ShowBackups)
			{
				viewModel.refreshBackups();
			}
			else
			{
				viewModel.Busy = false;
			}
		}

		private void viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Property changes can arrive on any thread, so every view update is run on the UI
			// thread.
			Activity.RunOnUiThread(new Action(() =>
				{
					switch (e.PropertyName)
					{
						case "Busy":
							if (viewModel.Busy)
							{
								AndroidHUD.AndHUD.Shared.Show(Activity, "Please wait...");
							}
							else
							{
								// Dismiss can throw if the activity ended before the overlay
								// closed; that error is ignored.
								try
								{
									AndroidHUD.AndHUD.Shared.Dismiss();
								}
								catch
								{
								}	// Catch if activity terminated before progress dismissed
							}
							break;
						case "CanLogin":
							if (link != null)
							{
								link.Visibility = viewModel.CanLogin ? ViewStates.Visible : ViewStates.Gone;
								prompt.Visibility = viewModel.CanLogin ? ViewStates.Visible : ViewStates.Gone;
								installDropbox.Visibility = ViewStates.Gone;
							}
							break;
						case "CanCreate":
							if (backup != null)
							{
								backup.Visibility = viewModel.CanCreate ? ViewStates.Visible : ViewStates.Gone;
							}
							break;
						case "ShowBackups":
							if (recyclerView != null)
							{
								recyclerView.Visibility = viewModel.ShowBackups ? ViewStates.Visible : ViewStates.Gone;

								if (unlinkItem != null)
								{
									((AppCompatActivity)Activity).InvalidateOptionsMenu();
								}
							}
							break;
						// Each new Backups list gets a new adapter instead of an update to the old
						// one.
						case "Backups":
							var backups = viewModel.Backups;
							adapter = new BackupAdapter(this, backups, viewModel);
							recyclerView.SetAdapter(adapter);						
							break;

					}			
				})
			);
		}

		public override void OnPause()
		{
			base.OnPause();
		}

		[Obsolete]
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			inflater.Inflate(Resource.Menu.backup, menu);
			unlinkItem = menu.FindItem(Resource.Id.unlink_item);
			// The unlink item is made visible whenever the menu is built or prepared.
			unlinkItem.SetVisible(true);
		}

		[Obsolete]
		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			base.OnPrepareOptionsMenu(menu);
			unlinkItem = menu.FindItem(Resource.Id.unlink_item);
			if (unlinkItem != null)
			{
				unlinkItem.SetVisible(true);
			}
		}

		[Obsolete]
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				// The Up arrow closes the hosting activity.
				case Android.Resource.Id.Home:
					Activity.Finish();
					return true;
				case Resource.Id.unlink_item:
					viewModel.UnlinkCommand.Execute(null);
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_backups, null);

			// The Up arrow is enabled only when the activity declares a parent activity.
			if (NavUtils.GetParentActivityName(Activity) != null)
			{
				((AppCompatActivity)(object)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			}

			// The list uses the platform list id, a vertical linear layout, and a divider drawable
			// between rows.
			recyclerView = view.FindViewById<RecyclerView>(Android.Resource.Id.List);
			recyclerView.HasFixedSize = true;
			recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
			recyclerView.SetItemAnimator(new DefaultItemAnimator());

			DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(Activity, DividerItemDecoration.Vertical);
			dividerItemDecoration.Drawable = ContextCompat.GetDrawable(Activity, Resource.Drawable.divider);
			recyclerView.AddItemDecoration(dividerItemDecoration);

			link = (Button)view.FindViewById(Resource.Id.link_button);
			link.Click += link_Click;

			backup = (Button)view.FindViewById(Resource.Id.backup_button);
			backup.Click += backup_Click;

			prompt = (TextView)view.FindViewById(Resource.Id.prompt);
			installDropbox = (TextView)view.FindViewById(Resource.Id.install_dropbox_text);
			installDropbox.MovementMethod = LinkMovementMethod.Instance;

			return view;
		}

		void link_Click(object sender, EventArgs e)
		{
			// Without a connection, an error is shown and no sign-in starts.
			if (!Utils.hasInternet())
			{
				ViewModelLocator.AlertService.showAsync("Please check your internet connection. If that seems ok, then please try again a bit later.", AlertType.Error);
			}
			else
			{
				// Starts Dropbox's OAuth2 sign-in. Its result is not handled here; OnResume and
				// the DropboxLinkedSignal handler both run refreshState again.
				Auth.startOAuth2Authentication(this.Activity, "YOUR_DROPBOX_APP_KEY");
			}
		}

		void backup_Click(object sender, EventArgs e)
		{
			viewModel.CreateCommand.Execute(null);
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
		}

		/// <summary>
		/// These two need the Backups list to have arrived, because the adapter is only created at
		/// that point. finishActionMode instead checks the adapter for null.
		/// </summary>
		public IList<Object> getSelectedItems()
		{
			return adapter.getSelectedItems();
		}

		public void clearSelection()
		{
			adapter.clearSelection();
		}

		public void finishActionMode()
		{
			if (adapter != null)
			{
				adapter.finishActionMode();
			}
		}

		public override ActionMode.ICallback createActionModeCallback()
		{
			return new BackupActionModeCallback(this);
		}

		class BackupActionModeCallback : ActionModeCallback<BackupsFragment>
		{
			public BackupActionModeCallback(BackupsFragment fragment) : base(fragment) { }

			public override bool OnCreateActionMode(ActionMode mode, IMenu menu)
			{
				base.OnCreateActionMode(mode, menu);
				// Edit is hidden for backups, which leaves delete as the only action.
				var item = menu.FindItem(Resource.Id.edit);
				item.SetVisible(false);
				return true;
			}

			public override bool OnActionItemClicked(ActionMode mode, IMenuItem item)
			{
				// The selection goes to the view model before any command, so DeleteCommand acts
				// on those entries. Finishing the mode afterwards clears the selection through
				// OnDestroyActionMode.
				var selected = fragment.getSelectedItems();
				fragment.viewModel.SelectionCommand.Execute(selected);

				switch (item.ItemId)
				{
					case Resource.Id.delete:
						fragment.viewModel.DeleteCommand.Execute(null);
						break;
				}
				mode.Finish();
				return false;
			}
		}
	}
}
