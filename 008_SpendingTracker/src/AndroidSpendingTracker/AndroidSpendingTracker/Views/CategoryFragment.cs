/*
 * Edits one spending category's name, icon and colour, and saves it from the options menu. The
 * category is taken from CategoriesViewModel.NewCategory, or, on the first refresh, deserialised
 * from the "category" JSON argument and stored there, so later refreshes keep working on the
 * edited object. Drawing waits until the app reports initialisation through an AppInitialised
 * message and until the fragment is resumed. Icon choice goes through CategoryIconsActivity and
 * comes back in OnActivityResult. Colour choice opens a colour chooser dialog whose ColorCallback
 * calls setColour.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using static AndroidX.Activity.Result.Contract.ActivityResultContracts;
using AndroidX.Core.App;
using AndroidX.Core.Content.Resources;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Java.Lang;
using Kotlin.Jvm.Functions;
using GarlaTix.MaterialDialogs.Color;
using MonoDroid.ColorPickers;
using Newtonsoft.Json;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using Math = System.Math;


namespace SpendingTracker.Views
{
	public class CategoryFragment : MySherlockFragment, IActivityResultCallback
	{
		CategoryViewModel category;
		EditText name;
		ImageView icon;
		ViewGroup colourLayout;
		ColorPickerPanelView colour;
		TextView colourText, iconText;
		ImageButton removeColour, removeIcon;
		
		/// <summary>
		/// refresh is set when refreshView was asked to draw while paused or without a view, so
		/// OnResume draws later; paused is true between OnPause and OnResume.
		/// </summary>
		bool refresh, paused;
		
		ActivityResultLauncher activityResultLauncher;
		/// <summary>
		/// Time of the last accepted save click; it starts at DateTime.MinValue, so the first save
		/// always passes the two-second check.
		/// </summary>
		DateTime lastClickTime;
		
		
		#region == Lifecycle =======================================================

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			// The fragment instance and its fields survive activity recreation, including the
			// category being edited.
			RetainInstance = true;
			HasOptionsMenu = true;

			// Initialisation may finish after the view exists, so the handler draws then; the
			// registration is removed in OnDestroy.
			Messenger.Default.Register<AppInitialised>(this, (action) =>
			                                              {
				                                              appInitialised();
			                                              });
		}

		public override void OnDestroy() {
			Messenger.Default.Unregister<AppInitialised>(this);
			
			base.OnDestroy();
		}
		
		public override void OnAttach(Context context) {
			base.OnAttach(context);
			
			// Registered here, before OnCreate, because AndroidX only accepts registration before
			// the fragment is created; results come to OnActivityResult because this fragment is
			// the callback.
			activityResultLauncher = RegisterForActivityResult(new StartActivityForResult(), this);
		}


		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			var view = inflater.Inflate(Resource.Layout.category, container, false);
			
			// The editing controls stay hidden until refreshView has filled them and swapped them
			// in for alternateView.
			view.FindViewById(Resource.Id.control).Visibility = ViewStates.Gone;
			
			var supportActionBar = ((AndroidX.AppCompat.App.AppCompatActivity)Activity).SupportActionBar;
			supportActionBar.SetDisplayShowHomeEnabled(false);
			
			// The Up arrow is shown only when the manifest names a parent activity.
			if(NavUtils.GetParentActivityName(Activity) != null) {
				supportActionBar.SetDisplayHomeAsUpEnabled(true);
			}
			
			var upArrow = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.ic_up, Activity.Theme);
			
			upArrow = upArrow.tintDrawable(Resource.Color.colour_light);
			
			supportActionBar.SetHomeAsUpIndicator(upArrow);

			var detailTable = view.FindViewById<TableLayout>(Resource.Id.detailTable);
			// Every TableRow in the detail table shares one click handler, which tells the rows
			// apart by their tags.
			for(int n = 0; n < detailTable.ChildCount; n++) {
				var v = detailTable.GetChildAt(n);
				if (v is TableRow) {
					v.Click += detailTableRow_Click;
				}
			}
			
			name = view.FindViewById<EditText>(Resource.Id.name);
			icon = view.FindViewById<ImageView>(Resource.Id.icon);
			iconText = view.FindViewById<TextView>(Resource.Id.icon_text);
			removeIcon = view.FindViewById<ImageButton>(Resource.Id.remove_icon);
			colourLayout = view.FindViewById<ViewGroup>(Resource.Id.colour_layout);
			colour = view.FindViewById<ColorPickerPanelView>(Resource.Id.colour);			
			colourText = view.FindViewById<TextView>(Resource.Id.colour_text);
			removeColour = view.FindViewById<ImageButton>(Resource.Id.remove_colour);
			
			name.FocusChange += name_FocusChange;
			name.EditorAction += name_EditorAction;			
			
			var help = view.FindViewById<ImageButton>(Resource.Id.help);
			help.Click += help_Click;
			removeIcon.Click += removeIcon_Click;
			removeColour.Click += removeColour_Click;
			
			// Before initialisation nothing is drawn here; appInitialised does it later.
			if(SpendingTrackerApp.Instance.Initialised) {
				refreshView(view);
			}
			
			return view;
		}
		
		public override void OnPause() {			
			paused = true;

			base.OnPause();
		}
		
		public override void OnResume() {
			paused = false;
			
			base.OnResume();
			
			// Catches up on a refresh that was deferred while paused.
			if(refresh) {
				refreshView();
			}
		}
		#endregion
		
		
		#region == Methods =========================================================		
		
		void appInitialised() {
			ViewModelLocator.AppService.runInUIThread(delegate {
				// The fragment may have been detached by the time the posted delegate runs.
				if(Activity == null) return;
				
				refreshView();
				
				// Rebuilds the menu so OnPrepareOptionsMenu now enables the save group.
				Activity.InvalidateOptionsMenu();
			});
		}
		
		void refreshView(View v = null) {
			// OnCreateView passes its new view in, because the View property is still null until
			// OnCreateView returns.
			v = v ?? View;
			
			if(paused || v == null) {
				refresh = true;
				return;
			}
			
			v.FindViewById(Resource.Id.alternateView).Visibility = ViewStates.Gone;
			v.FindViewById(Resource.Id.control).Visibility = ViewStates.Visible;
			
			// newInstance clears NewCategory, so the first refresh of a new fragment reads the
			// argument JSON. Later refreshes reuse the stored object and keep unsaved edits.
			if (SimpleIoc.Default.GetInstance<CategoriesViewModel>().NewCategory == null) {
				var json = Arguments.GetString("category");
				
				category = JsonConvert.DeserializeObject<CategoryViewModel>(json);
				category.restoreServices();
				
				SimpleIoc.Default.GetInstance<CategoriesViewModel>().NewCategory = category;
			}
			else {
				category = SimpleIoc.Default.GetInstance<CategoriesViewModel>().NewCategory;
			}

			// An empty name shows the placeholder "Name" in dark grey; name_FocusChange swaps in
			// the real name when the field is focused.
			name.Text = !string.IsNullOrEmpty(category.Name) ? category.Name : "Name";
			name.SetTextColor(Utils.getColour(!string.IsNullOrEmpty(category.Name) ? Resource.Color.colour_black : Resource.Color.colour_dark_grey));
			
			// "use_emoji" marks a category with no picture icon; iconText is shown in place of the
			// image.
			if (category.Icon != "use_emoji") {
				string iconImage = "drawable/" + Utils.iconImageName(category.Icon);
				// The drawable is found by name, and GetIdentifier returns 0 when no resource
				// matches.
				int resourceId = Resources.GetIdentifier(iconImage, null, Activity.PackageName);;
				
				icon.SetImageResource(resourceId);
                icon.SetColorFilter(Utils.getColour(Resource.Color.colour_primary));
			}
						
			// With no colour the panel is transparent, and the visibility lines below hide
			// colourLayout and show colourText.
			colour.Color = string.IsNullOrEmpty(category.Colour) ? Color.Transparent : Utils.getColourFromString(category.Colour).Value;
			
			iconText.Visibility = category.Icon == "use_emoji" ? ViewStates.Visible : ViewStates.Gone;
			icon.Visibility = category.Icon == "use_emoji" ? ViewStates.Gone : ViewStates.Visible;
			removeIcon.Visibility = category.Icon == "use_emoji" ? ViewStates.Gone : ViewStates.Visible;
			colourText.Visibility = string.IsNullOrEmpty(category.Colour) ? ViewStates.Visible : ViewStates.Gone;
			colourLayout.Visibility = string.IsNullOrEmpty(category.Colour) ? ViewStates.Gone : ViewStates.Visible;
			removeColour.Visibility = string.IsNullOrEmpty(category.Colour) ? ViewStates.Gone : ViewStates.Visible;
		}
		#endregion
		
		
		#region == Control events ==================================================		
		
		void removeIcon_Click(object sender, EventArgs e) {
			// Sets the no-icon marker and applies the same visibility that refreshView would
			// choose for it.
			category.Icon = "use_emoji";
			iconText.Visibility = ViewStates.Visible;
			icon.Visibility = ViewStates.Gone;
			removeIcon.Visibility = ViewStates.Gone;
		}
		
		void removeColour_Click(object sender, EventArgs e) {
			colour.Color = Android.Graphics.Color.Transparent;
			// A null colour counts as empty for refreshView and for the colour dialog's initial
			// selection.
			category.Colour = null;
			colourText.Visibility = ViewStates.Visible;
			colourLayout.Visibility = ViewStates.Gone;
			removeColour.Visibility = ViewStates.Gone;
		}
		
		void help_Click(object sender, EventArgs e) {
			var dictionary = SimpleIoc.Default.GetInstance<HelpViewModel>().HelpCategoryDetails.Value;
			
			showHelp(dictionary);
		}
		
		void name_EditorAction(object sender, TextView.EditorActionEventArgs e) {
			if(e.ActionId == ImeAction.Done)  {
				clearFocus();
				
				var imm = Activity.GetSystemService("input_method") as InputMethodManager;
				imm.HideSoftInputFromWindow(name.WindowToken, 0);
			}
		}
		
		void name_FocusChange(object sender, View.FocusChangeEventArgs e) {
			if(e.HasFocus) {
				name.SetBackgroundResource(Resource.Drawable.underline_primary_2dp);
				// Replaces the placeholder with the real name, or nothing, so the user never edits
				// the literal "Name".
				name.Text = category == null ? "" : category.Name;
				name.SetTextColor(Utils.getColour(Resource.Color.colour_black));
				
				InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
				imm.ShowSoftInput(name, ShowFlags.Implicit);
			}
			else {
				name.SetBackgroundResource(Android.Resource.Color.Transparent);
				
				if(category != null) {
					// This is the only place typed text reaches category.Name, so the name is
					// stored only when the field loses focus.
					category.Name = name.Text;
				}	
			}
		}
		
		void detailTableRow_Click(object sender, EventArgs e) {
			var view = (TableRow)sender;
			// The rows carry the tags "1", "2" and "3" as Java strings, which pick focus on the
			// name, the icon screen or the colour dialog.
			var tag = (Java.Lang.String)view.Tag;
			Intent intent;
			
			switch(tag.ToString()) {
				case "1":
					name.RequestFocus();
					break;
					
				case "2":
					clearFocus();

					intent = new Intent(Activity, typeof(CategoryIconsActivity));
					// Passes the current icon, which CategoryIconsActivity hands to
					// CategoryIconsFragment.
					intent.PutExtra("icon", category.Icon);
					
					activityResultLauncher?.Launch(intent);

					break;
					
				case "3":
					clearFocus();
					
					// The dialog is only shown while the fragment is resumed and not being
					// removed.
					if(IsResumed && !IsRemoving) {
						Java.Lang.Integer initialSelection = null;
						// The initial selection stays null with no colour; otherwise it is the
						// stored colour's ARGB value boxed as a Java Integer.
						Color? selectedColour = string.IsNullOrEmpty(category.Colour) ? null : Utils.getColourFromString(category.Colour);
						if(selectedColour.HasValue) {
							initialSelection = Java.Lang.Integer.ValueOf(selectedColour.Value.ToArgb());
						}
						
						var dialog = new GarlaTix.MaterialDialogs.MaterialDialog(Activity, GarlaTix.MaterialDialogs.MaterialDialog.DEFAULT_BEHAVIOR)
							.Title((Java.Lang.Integer)null, "Color Picker")
							.PositiveButton((Java.Lang.Integer)null, "Select", null)
							.NegativeButton((Java.Lang.Integer)null, "Cancel", null)
							.ColorChooser(GarlaTix.MaterialDialogs.Color.ColorPalette.Instance.GetPrimary(),
			                              GarlaTix.MaterialDialogs.Color.ColorPalette.Instance.GetPrimarySub(),
					                      initialSelection, true, true, false, false, new ColorCallback(this));
						dialog.Show2();
					}
					break;
				
				default:
					break;
			}
		}
		#endregion
		
		
		#region == IActivityResultCallback ==========================================

		
		public void OnActivityResult(Java.Lang.Object p0) {
			var result = p0 as ActivityResult;
			
			// Cancelled results change nothing.
			if(result.ResultCode != (Int32)Android.App.Result.Ok)  { 
				return;
			}
			
			var data = result.Data;
			if(data == null) { 
				return;
			}
				
			// Only results carrying a "requestCode" extra of 1 are applied. The Up result from
			// CategoryIconsFragment has no such extra, so it defaults to 0 and is ignored.
			var requestCode = data.GetIntExtra("requestCode", 0);
			if(requestCode == 1)  {
                var icon = data.GetStringExtra("icon");

                // A missing or empty icon extra keeps the current icon value.
                if (!string.IsNullOrEmpty(icon)) {
                    category.Icon = icon;
                }

                string iconImage = "drawable/" + Utils.iconImageName(category.Icon);
                int resourceId = Resources.GetIdentifier(iconImage, null, Activity.PackageName);

                this.icon.SetImageResource(resourceId);
                iconText.Visibility = ViewStates.Gone;
                this.icon.Visibility = ViewStates.Visible;
                removeIcon.Visibility = ViewStates.Visible;
			}
		}
		#endregion


        /// <summary>
        /// Called by ColorCallback; the colour is stored as a string from
        /// Utils.getStringFromColour, and the panel and remove button are shown.
        /// </summary>
        public void setColour(Color newColour) {
            colour.Color = newColour;
            category.Colour = Utils.getStringFromColour(newColour);
            colourText.Visibility = ViewStates.Gone;
            colourLayout.Visibility = ViewStates.Visible;
            removeColour.Visibility = ViewStates.Visible;
        }


		#region == Menu  ===========================================================

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.menu_save, menu);
		}
		
		public override void OnPrepareOptionsMenu(IMenu menu) {            
			base.OnPrepareOptionsMenu(menu);
			
			if(!SpendingTrackerApp.Instance.Initialised) {
                // Save stays disabled until the app is initialised; appInitialised invalidates the
                // menu so this runs again.
                menu.SetGroupEnabled(0, false);
				return;
			}
				
			menu.SetGroupEnabled(0, true);									
		}
		
		public override bool OnOptionsItemSelected(IMenuItem item) {           
			switch (item.ItemId) {				
				case Android.Resource.Id.Home:
					// Up closes the screen without saving.
					Activity.Finish();
					return true;
					
				case Resource.Id.save:				
					// A second save within two seconds is ignored and reported as unhandled.
					if((DateTime.Now - lastClickTime).TotalSeconds < 2) { 
						return false;
					}
					lastClickTime = DateTime.Now;				

					clearFocus();
					
					// An empty name blocks the save with a toast and leaves the screen open.
					if(string.IsNullOrEmpty(category.Name)) {
						Toast.MakeText(this.Activity, "'Name' must be entered", ToastLength.Long).Show();
						return true;
					}						

					category.saveCategory(category);
					
					Activity.Finish();
					
					return true;
			}
            
            return base.OnOptionsItemSelected(item);
		}

		#endregion

		
		#region == Helper methods ==================================================		
		/// <summary>
		/// Kotlin two-argument function handed to the colour chooser; its second argument is the
		/// chosen colour as a boxed ARGB Integer.
		/// </summary>
		class ColorCallback : Java.Lang.Object, IFunction2
        {
			CategoryFragment fragment;
		
			public ColorCallback(CategoryFragment fragment)
			{
				this.fragment = fragment;
			}
			
			public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object color)
        	{
				var c = (color as Integer).IntValue();
        		Color newColour = new Color(c);

        		fragment.setColour(newColour);

				return null;	
			}		
		}
		#endregion


		#region == Factory methods =================================================
		
		public static CategoryFragment newInstance(string json) {
			// Clears the shared NewCategory so the new fragment's first refresh loads from the
			// JSON instead of reusing another category's edits.
			SimpleIoc.Default.GetInstance<CategoriesViewModel>().NewCategory = null;
			
			var bundle = new Bundle();
			bundle.PutString("category", json);
			
			var fragment = new CategoryFragment();
			fragment.Arguments = bundle;
			
			return fragment;
		}
		#endregion
	}
}
