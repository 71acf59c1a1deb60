/*
 * Edits one profile's name and colour. The profile object comes from ProfilesViewModel.NewProfile
 * when that is set. Otherwise it is deserialized from the "profile" argument and then stored
 * there, so later refreshes keep working on the same edited object. Filling the view waits until
 * the app is initialised (the AppInitialised message) and until the fragment is resumed. The
 * refresh and paused flags defer the work when it cannot run yet. Edits are written straight into
 * the profile object, and the save menu item checks the name, calls saveProfile and finishes the
 * activity.
 */
using System;
using System.Drawing;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using MonoDroid.ColorPickers;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.Color;
using Java.Lang;
using Newtonsoft.Json;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Exception = System.Exception;
using Boolean = System.Boolean;
using Float = System.Single;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.AppCompat.App;
using JavaColor = Android.Graphics.Color;
using View = Android.Views.View;

namespace SpendingTracker.Views
{
	public class ProfileFragment : MySherlockFragment
	{
		/// <summary>
		/// Holds the same instance as ProfilesViewModel.NewProfile, so edits written here are what
		/// saveProfile later receives.
		/// </summary>
		ProfileViewModel profile;
		EditText name;
		ViewGroup colourLayout;
		ColorPickerPanelView colour;
		TextView colourText;
		ImageButton removeColour;

		/// <summary>
		/// Set when a refresh could not run because the fragment was paused or had no view;
		/// OnResume checks it.
		/// </summary>
		bool refresh;
		bool paused;

		/// <summary>
		/// Starts at DateTime.MinValue, so the first save tap always passes the two-second check.
		/// </summary>
		DateTime lastClickTime;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Keeps this fragment object, and with it the profile field, across configuration
			// changes.
			RetainInstance = true;
			HasOptionsMenu = true;

			// Unregistered in OnDestroy so the messenger does not keep calling a destroyed
			// fragment.
			Messenger.Default.Register<AppInitialised>(this, (action) => appInitialised());
		}

		public override void OnDestroy()
		{
			Messenger.Default.Unregister<AppInitialised>(this);

			base.OnDestroy();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var v = inflater.Inflate(Resource.Layout.fragment_profile, container, false);
			// Stays hidden until refreshView hides the progress bar and shows it.
			v.FindViewById(Resource.Id.detailLayout).Visibility = ViewStates.Invisible;

			((AppCompatActivity) Activity).SupportActionBar.SetDisplayShowHomeEnabled(false);

			if (NavUtils.GetParentActivityName(Activity) != null)
				((AppCompatActivity) Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			// The up arrow drawable is tinted with the theme accent before it replaces the default
			// indicator.
			var homeAsUp = AndroidX.Core.Content.Resources.ResourcesCompat.GetDrawable(Resources, Resource.Drawable.action_arrow_left,
					(Android.Content.Res.Resources.Theme) Activity.Theme);
			homeAsUp = Utils.tintDrawable(homeAsUp, Resource.Color.theme_accent);
			((AppCompatActivity) Activity).SupportActionBar.SetHomeAsUpIndicator(homeAsUp);
			

			var detailTable = (TableLayout) v.FindViewById(Resource.Id.detailTable);
			// Only TableRow children get the click handler; each row's Tag chooses the action in
			// detailTableRow_Click.
			for (int i = 0; i < detailTable.ChildCount; i++)
			{
				var row = detailTable.GetChildAt(i);
				if (row is TableRow)
					row.Click += detailTableRow_Click;
			}

			name = (EditText) v.FindViewById(Resource.Id.profileName);
			colourLayout = (ViewGroup) v.FindViewById(Resource.Id.colourLayout);
			colour = (ColorPickerPanelView) v.FindViewById(Resource.Id.colour);
			colourText = (TextView) v.FindViewById(Resource.Id.colorText);
			removeColour = (ImageButton) v.FindViewById(Resource.Id.removeColor);

			name.FocusChange += name_FocusChange;
			name.EditorAction += name_EditorAction;

			var help = (ImageButton) v.FindViewById(Resource.Id.helpButton);
			help.Click += help_Click;
			removeColour.Click += removeColour_Click;

			// The new view is passed explicitly because the fragment's View property is still null
			// while OnCreateView runs.
			if (SpendingTrackerApp.Instance.Initialised)
				refreshView(v);

			return v;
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

			// Runs a refresh that was deferred while paused or before the view existed.
			if (refresh)
				refreshView();
		}

		void appInitialised()
		{
			// Runs on the UI thread; Activity is checked because the fragment may have been
			// detached by the time the action runs.
			ViewModelLocator.AppService.runInUIThread(() =>
			{
				if (Activity == null)
					return;

				refreshView();
				// Makes OnPrepareOptionsMenu run again so menu group 0 becomes enabled.
				Activity.InvalidateOptionsMenu();
			});
		}

		void refreshView(View v = null)
		{
			v = v ?? View;
			// When deferring, refresh stays true. It is not cleared after a successful run either,
			// so every later OnResume refreshes again and reuses NewProfile.
			if (paused || v == null)
			{
				refresh = true;
				return;
			}

			var progressBar = (ProgressBar) v.FindViewById(Resource.Id.progress);
			progressBar.Visibility = ViewStates.Gone;
			var detailTableRows = ((ViewGroup) v.FindViewById(Resource.Id.detailLayout));
			detailTableRows.Visibility = ViewStates.Visible;

			// Only the first refresh deserializes the argument. Later ones, such as after a
			// configuration change, reuse NewProfile, so unsaved edits are kept.
			if (SimpleIoc.Default.GetInstance<ProfilesViewModel>().NewProfile == null)
			{
				// Edit existing profile
				var profileJson = Arguments.GetString("profile");
				profile = JsonConvert.DeserializeObject<ProfileViewModel>(profileJson);
				// Called on the freshly deserialized object before it is used or shared.
				profile.restoreServices();
				SimpleIoc.Default.GetInstance<ProfilesViewModel>().NewProfile = profile;
			}
			else
			{
				// Add new profile
				profile = SimpleIoc.Default.GetInstance<ProfilesViewModel>().NewProfile;
			}
			// An empty name shows the placeholder "Name" in dark gray; name_FocusChange swaps in
			// the real name on focus, so the placeholder is never written back as the name.
			name.Text = !string.IsNullOrEmpty(profile.Name) ? profile.Name : "Name";
			name.SetTextColor(Utils.getColour(!string.IsNullOrEmpty(profile.Name)
				? Resource.Color.text : Resource.Color.dark_gray));

			// With no colour the swatch is transparent; otherwise the stored string is parsed and
			// its value used directly.
			colour.Color = profile.Colour == null ? JavaColor.Transparent : 
				Utils.getColourFromString(profile.Colour).Value;
			// These three visibilities are toggled the same way in setColour and
			// removeColour_Click: the prompt text when there is no colour, the swatch and remove
			// button when there is.
			colourText.Visibility = profile.Colour == null ? ViewStates.Visible : ViewStates.Gone;
			colourLayout.Visibility = profile.Colour == null ? ViewStates.Gone : ViewStates.Visible;
			removeColour.Visibility = profile.Colour == null ? ViewStates.Gone : ViewStates.Visible;
		}

		void removeColour_Click(object sender, EventArgs e)
		{
			colour.Color = JavaColor.Transparent;
			// Null is what the rest of the fragment treats as no colour.
			profile.Colour = null;

			colourText.Visibility = ViewStates.Visible;
			colourLayout.Visibility = ViewStates.Gone;
			removeColour.Visibility = ViewStates.Gone;
		}

		void help_Click(object sender, EventArgs e)
		{
			// The profile-details help text is passed to showHelp from the base class.
			var help = SimpleIoc.Default.GetInstance<HelpViewModel>().HelpProfileDetails.Value;
			showHelp(help);
		}

		void name_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			// Clearing focus triggers the lost-focus branch of name_FocusChange, which copies the
			// text into the profile; the keyboard is then hidden.
			if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
			{
				clearFocus();
				var inputManager = (Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(
						  Android.Content.Context.InputMethodService);
				inputManager.HideSoftInputFromWindow(this.name.WindowToken, 0);
			}
		}

		void name_FocusChange(object sender, View.FocusChangeEventArgs e)
		{
			if (e.HasFocus)
			{
				name.SetBackgroundResource(Resource.Drawable.textview_background_focused);
				// Replaces the placeholder with the actual name, or an empty string, before the
				// user edits.
				name.Text = profile == null ? "" : profile.Name;
				name.SetTextColor(Utils.getColour(Resource.Color.text));
				var inputManager = (Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(
						  Android.Content.Context.InputMethodService);
				inputManager.ShowSoftInput(this.name, Android.Views.InputMethods.ShowFlags.Implicit);
			}
			else
			{
                name.SetBackgroundResource(Android.Resource.Color.Transparent);
                // Losing focus is the only point where the typed text reaches profile.Name, which
                // is why the other handlers call clearFocus first.
                if (profile != null)
					profile.Name = name.Text;
			}
		}

		void detailTableRow_Click(object sender, EventArgs e)
		{
			// Row tags are strings: "1" focuses the name field, "2" opens the colour picker, and
			// any other tag does nothing.
			var tag = (Java.Lang.String)((TableRow)sender).Tag;
			switch (tag.ToString())
			{
				case "1":
					name.RequestFocus();
					return;
				case "2":
					// Colour
					break;
				default:
					return;
			}
			// Commits a pending name edit before the dialog opens.
			clearFocus();

			// The dialog is opened only when the fragment is resumed and not being removed.
			if (IsResumed && !IsRemoving)
			{
				Integer colourInt = null;
				Nullable<JavaColor> newColourNullable;

				// An empty or null colour string gives no preselected colour in the picker.
				if (!string.IsNullOrEmpty(profile.Colour))
					newColourNullable = Utils.getColourFromString(profile.Colour);
				else
					newColourNullable = null;

				// The stored colour becomes an ARGB int boxed as a Java Integer to preselect it;
				// opaque red, for example, becomes -65536 (0xFFFF0000). With no colour, colourInt
				// stays null.
				if (newColourNullable != null)
				{
					int? nullCheckint;
					if (newColourNullable == null)
						nullCheckint = null;
					else
						nullCheckint = newColourNullable.GetValueOrDefault().ToArgb();

					colourInt = Integer.ValueOf((int)nullCheckint);
				}

				var dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
					.Title(null, "Color Picker")
					.PositiveButton(null, "Select", null)
					.NegativeButton(null, "Cancel", null);
				var palette = ColorPalette.Instance;

				// Offers the palette's primary colours and their sub-colours, preselects
				// colourInt, and sends the chosen colour to ColorCallback.
				DialogColorChooserExtKt.ColorChooser(dialog, palette.GetPrimary(), palette.GetPrimarySub(),
					colourInt, true, false, false, false, new ColorCallback(this));

				dialog.Show2();
			}
		}

		/// <summary>
		/// Stores the colour's string form on the profile and shows the swatch and remove button
		/// instead of the prompt.
		/// </summary>
		public void setColour(JavaColor newColour)
		{
			colour.Color = newColour;
			profile.Colour = Utils.getStringFromColour(newColour);

			colourText.Visibility = ViewStates.Gone;
			colourLayout.Visibility = ViewStates.Visible;
			removeColour.Visibility = ViewStates.Visible;
		}

		//Create Action Bar
		[Obsolete]
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			inflater.Inflate(Resource.Menu.add_profile_actions, menu);
		}

		[Obsolete]
  		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			base.OnPrepareOptionsMenu(menu);

			// Group 0 stays disabled until initialisation; appInitialised invalidates the menu so
			// this runs again.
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
				case Resource.Id.menuSaveProfile:
					// Ignores repeat save taps: a tap at 10.0 s passes, one at 11.5 s returns
					// false (1.5 < 2), one at 12.1 s passes. Ignored taps do not move
					// lastClickTime.
					if ((DateTime.Now - lastClickTime).TotalSeconds < 2)
						return false;
					lastClickTime = DateTime.Now;
					// Commits the typed name into the profile before it is checked.
					clearFocus();
					// With no name, the user sees a toast and the screen stays open.
					if (string.IsNullOrEmpty(profile.Name))
					{
						Toast.MakeText(Activity, "'Name' must be entered",
						ToastLength.Long).Show();
						return true;
					}
					// Saves the edited object and closes the screen.
					profile.saveProfile(profile);
					Activity.Finish();
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		/// <summary>
		/// Bridges the Kotlin two-argument callback of the colour chooser; the second argument is
		/// the chosen colour.
		/// </summary>
		class ColorCallback : Java.Lang.Object, Kotlin.Jvm.Functions.IFunction2
		{
			ProfileFragment fragment;

			public ColorCallback(ProfileFragment fragment)
			{
				this.fragment = fragment;
			}

			public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object color)
			{
				// The colour arrives as a boxed Java Integer and is unboxed into an ARGB int
				// before it becomes a JavaColor.
				var colorInt = ((Java.Lang.Number) (color as Integer)).IntValue();
				var newColour = new JavaColor(colorInt);
				fragment.setColour(newColour);
				return null;
			}
		}

		/// <summary>
		/// Clearing NewProfile makes the first refreshView deserialize this JSON instead of reusing
		/// an earlier edit; the arguments bundle also survives fragment recreation.
		/// </summary>
		public static ProfileFragment newInstance(string json)
		{
			SimpleIoc.Default.GetInstance<ProfilesViewModel>().NewProfile = null;
			Bundle arguments = new Bundle();
			arguments.PutString("profile", json);
			var fragment = new ProfileFragment();
			fragment.Arguments = arguments;
			return fragment;
		}
	}
}
