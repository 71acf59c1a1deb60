/*
 * Lists profiles in a RecyclerView, with an add action, a transfer button and a contextual action
 * mode for deleting or editing selected rows. refreshView runs on RefreshProfilesSignal, on
 * AppInitialised and on OnResume. It is deferred through the refresh flag while paused or without
 * a view, and skipped until the app is initialised. Each run builds a new ProfileAdapter over
 * viewModel.Profiles. Tapping a row opens ProfileActivity with the profile serialized as JSON
 * under "profile", the key ProfileFragment reads; long clicks and taps in selection mode go
 * through SelectableAdapter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Exception = System.Exception;
using Character = Java.Lang.Character;
using IMenu = Android.Views.IMenu;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.View;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using GalaSoft.MvvmLight.Views;
using View = Android.Views.View;
using ActionMode = AndroidX.AppCompat.View.ActionMode;
using MenuItemCompat = AndroidX.Core.View.MenuItemCompat;

namespace SpendingTracker.Views
{
	public class ProfilesFragment : MySherlockFragment, SelectableFragment
	{
		ProfilesViewModel viewModel;
		/// <summary>
		/// The same collection object as viewModel.Profiles, handed to each new adapter.
		/// </summary>
		ObservableCollection<ProfileViewModel> profiles;

		RecyclerView recyclerView;
		ProfileAdapter adapter;
		bool refresh;
		bool paused;
		/// <summary>
		/// Shown only when ProfileManager reports multiple accounts.
		/// </summary>
		Button transfer;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Sets the base class's removeHintOnPause from the "bottom_bar_pref" option.
			removeHintOnPause = Utils.optionEnabled("bottom_bar_pref");
			// If the app is not initialised yet, refreshView fetches the view model later.
			if (SpendingTrackerApp.Instance.Initialised)
				viewModel = SimpleIoc.Default.GetInstance<ProfilesViewModel>();

			Messenger.Default.Register<RefreshProfilesSignal>(this, (action) => refreshViewInUIThread());
			Messenger.Default.Register<AppInitialised>(this, (action) => appInitialised());

			HasOptionsMenu = true;

			// Ensures the first OnResume fills the list.
			refresh = true;
		}

		public override void OnDestroy()
		{
			Messenger.Default.Unregister<RefreshProfilesSignal>(this);
			Messenger.Default.Unregister<AppInitialised>(this);

			base.OnDestroy();
		}

		public override void OnPause()
		{
			paused = true;
			base.OnPause();
		}
		public override void OnResume()
		{
			paused = false;
			base.OnResume();

			if (adapter != null) // Set the adapter again after changing profiles
				recyclerView.SetAdapter(adapter);

			if (refresh)
				refreshView();
		}

		void appInitialised()
		{
			refreshViewInUIThread();
		}

		void refreshViewInUIThread()
        {
			// A signal that arrives after detach is dropped.
			if (Activity == null)
				return;

			// The list is rebuilt only on the UI thread, whatever thread sent the message.
			Activity.RunOnUiThread(() => refreshView());
		}
		void refreshView()
		{
			if (paused || View == null)
			{
				refresh = true;
				return;
			}

			// Returns with refresh still true, so a later resume or AppInitialised tries again.
			if (!SpendingTrackerApp.Instance.Initialised)
				return;

			refresh = false;

			// The host activity must be a TabActivity here; any other host type makes this cast
			// throw InvalidCastException.
			var tabActivity = (TabActivity)Activity;
			tabActivity.gatherConsentAndLoadAd();

			if (viewModel == null)
				viewModel = SimpleIoc.Default.GetInstance<ProfilesViewModel>();

			View.FindViewById(Resource.Id.progress).Visibility = ViewStates.Gone;
			transfer.Visibility = ProfileManager.Instance.hasMultipleAccounts() ? ViewStates.Visible : ViewStates.Gone;

			// Set and save in case the ViewModel was destroyed and recreated
			profiles = viewModel.Profiles;

			// Clear selected items
			finishActionMode();

			// A new adapter every refresh also discards any previous selection state.
			this.adapter = new ProfileAdapter(this, profiles);
			recyclerView.SetAdapter(adapter);
			// Re-runs OnPrepareOptionsMenu so group 0 is enabled now that the app is initialised.
			Activity.InvalidateOptionsMenu();
		}

		//Create Action Bar
		[Obsolete]
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			// Hides the action bar's custom view, if one is set, while this list's menu is shown.
			if (Activity != null && ((AppCompatActivity)Activity).SupportActionBar != null
				&& ((AppCompatActivity)Activity).SupportActionBar.CustomView != null)
				((AppCompatActivity)Activity).SupportActionBar.CustomView.Visibility = ViewStates.Gone;

			inflater.Inflate(Resource.Menu.profiles_actions, menu);
		}

		[Obsolete]
		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			base.OnPrepareOptionsMenu(menu);

			var menuAdd = menu.FindItem(Resource.Id.menuAddProfile);
			// The add icon is tinted with the accent colour each time the menu is prepared.
			if (menuAdd != null)
				menuAdd.SetIcon(Utils.tintDrawable(menuAdd.Icon, Resource.Color.accent));

			if (!SpendingTrackerApp.Instance.Initialised)
			{
				menu.SetGroupEnabled(0, false);
				return;
			}

			menu.SetGroupEnabled(0, true);
		}

		[Obsolete]
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					Activity.Finish();
					return true;
				case Resource.Id.menuAddProfile:
					addProfile();
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var v = inflater.Inflate(Resource.Layout.fragment_profile_rv, null);

			if (NavUtils.GetParentActivityName(Activity) != null)
				((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// The RecyclerView uses the platform list id, not an app resource id.
			recyclerView = v.FindViewById<RecyclerView>(Android.Resource.Id.List);
			// Tells the RecyclerView that adapter changes do not change its own size, so it can
			// skip relayout.
			recyclerView.HasFixedSize = true;
			recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            recyclerView.SetItemAnimator(new DefaultItemAnimator());
            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(Activity, DividerItemDecoration.Vertical);
            dividerItemDecoration.Drawable = ContextCompat.GetDrawable(Activity, Resource.Drawable.transaction_divider);
            recyclerView.AddItemDecoration(dividerItemDecoration);

			transfer = v.FindViewById<Button>(Resource.Id.buttonTransfer);
			transfer.Visibility = ViewStates.Gone;
			// Opens TransactionActivity in transfer mode through the "transaction_type" extra.
			transfer.Click += (a, b) =>
			{
				var intent = new Intent(Activity, typeof(TransactionActivity));
				intent.PutExtra("transaction_type", "transfer");
				StartActivity(intent);
			};

			// A newly created view has no list yet, so the next resume must fill it.
			refresh = true;

			return v;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
		}

		void addProfile()
		{
			// A blank profile is serialized with null members left out; ProfileFragment
			// deserializes it as the profile to edit.
			var profile = new ProfileViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService)
			{ Name = "" };
			var intent = new Intent(Activity, typeof(ProfileActivity));
			var profileJson = JsonConvert.SerializeObject(profile, Formatting.None,
				new JsonSerializerSettings
				{
					NullValueHandling = NullValueHandling.Ignore
				});
			intent.PutExtra("profile", profileJson);
			StartActivity(intent);
		}

		public IList<object> getSelectedItems()
		{
			// Relies on refreshView having created the adapter; before that, adapter is null.
			return adapter.getSelectedItems();
		}

		public void clearSelection()
		{
			adapter.clearSelection();
		}

		public void finishActionMode()
		{
			// Null-checked because refreshView calls this before the first adapter exists.
			if (adapter != null)
				adapter.finishActionMode();
		}

		public override ActionMode.ICallback createActionModeCallback()
		{
			return new ProfileActionModeCallback(this);
		}

		class ProfileActionModeCallback : ActionModeCallback<ProfilesFragment>
		{
			public ProfileActionModeCallback(ProfilesFragment fragment) : base(fragment) { }

			public override bool OnActionItemClicked(ActionMode mode, IMenuItem item)
			{
				// The view model's SelectionCommand receives the current selection first, so the
				// commands below act on these items.
				var selected = fragment.getSelectedItems();
				fragment.viewModel.SelectionCommand.Execute(selected);

				switch (item.ItemId)
				{
					case Resource.Id.delete:
						// After deleting, the list is rebuilt at once and the signal is broadcast;
						// this fragment also receives it and refreshes again through the UI
						// thread.
						fragment.viewModel.DeleteCommand.Execute(null);
						fragment.refreshView();
						Messenger.Default.Send(new RefreshProfilesSignal());
						break;
					case Resource.Id.edit:
						var intent = new Intent(fragment.Activity, typeof(ProfileActivity));
						// Only the first selected profile is edited; unlike addProfile, nulls are
						// kept in this JSON.
						var json = JsonConvert.SerializeObject(selected[0]);
						intent.PutExtra("profile", json);
						fragment.StartActivity(intent);
						break;
				}

				// The action mode ends after any item, handled or not.
				mode.Finish();
				return false;
			}
		}
	}

	class ProfileAdapter : SelectableAdapter
	{
		ObservableCollection<ProfileViewModel> profiles;

		public ProfileAdapter(MySherlockFragment fragment,
			ObservableCollection<ProfileViewModel> profiles) : base(fragment, false)
		{
			this.profiles = profiles;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(Activity).Inflate(Resource.Layout.list_item_profile, parent, false);
			var holder = new ProfileHolder(view, this, viewType);

			return holder;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int pos)
		{
			// Binds from the shared collection, so positions and ItemCount follow the view model's
			// Profiles.
			var profileItem = profiles[pos];
			var profileHolder = (ProfileHolder)holder;
			profileHolder.bindProfile(profileItem);
		}

		public override int ItemCount
		{
			get { return profiles.Count; }
		}

		public override int GetItemViewType(int position)
		{
			// Every row uses the single view type 0.
			return 0;
		}

		/// <summary>
		/// Returns the ProfileViewModel at that position, typed as object for the base adapter.
		/// </summary>
		public override object getItem(int position)
		{
			return profiles[position];
		}
	}

	class ProfileHolder : RecyclerView.ViewHolder, View.IOnClickListener, View.IOnLongClickListener
	{
		SelectableAdapter selectableAdapter;
		int viewType;

		ProfileViewModel profile;
		TextView name;
		ImageView image;

		public ProfileHolder(View itemView, SelectableAdapter selectableAdapter, int viewType) : base(itemView)
		{
			this.selectableAdapter = selectableAdapter;
			this.viewType = viewType;

			name = (TextView)itemView.FindViewById(Resource.Id.name);
			image = (ImageView)itemView.FindViewById(Resource.Id.image);

			itemView.SetOnClickListener(this);
			itemView.SetOnLongClickListener(this);
		}

		public void bindProfile(ProfileViewModel profile)
		{
			this.profile = profile;
			name.Text = profile.Name;
			
			// The document icon is tinted with the profile's colour, or the theme accent when it
			// has none.
			image.SetImageResource(Resource.Drawable.file_document);
			if (profile.Colour == null)
				image.SetColorFilter(Utils.getColour(Resource.Color.theme_accent));
			else
				image.SetColorFilter(Utils.getColourFromString(profile.Colour).Value);

			// Selected rows get a gray highlight with black text; the others use the normal
			// selector and text colour.
			if (selectableAdapter.getSelectedItems().Contains(profile))
			{
				ItemView.SetBackgroundResource(Resource.Color.gray_highlight);
				name.SetTextColor(Utils.getColour(Resource.Color.black));
			}
			else
			{
				ItemView.SetBackgroundResource(Resource.Drawable.list_item_selector);
				name.SetTextColor(Utils.getColour(Resource.Color.text));
			}
		}

		public void OnClick(View v)
		{
			if (profile != null)
			{
				// The text turns black at once to match the selected look.
				name.SetTextColor(Utils.getColour(Resource.Color.black));
                
                // In selection mode a tap toggles selection at BindingAdapterPosition; otherwise
                // it opens the editor for this profile.
                if (selectableAdapter.IsSelecting)
					selectableAdapter.OnSelected(BindingAdapterPosition);
				else
				{
					var intent = new Intent(selectableAdapter.Activity, typeof(ProfileActivity));
					var json = JsonConvert.SerializeObject(profile);
					intent.PutExtra("profile", json);
					selectableAdapter.Activity.StartActivity(intent);
				}
			}
		}

		public bool OnLongClick(View v)
		{
			// The base adapter decides whether the long click starts selection and whether it is
			// consumed.
			return selectableAdapter.OnLongClick(v, BindingAdapterPosition);
		}
	}
}
