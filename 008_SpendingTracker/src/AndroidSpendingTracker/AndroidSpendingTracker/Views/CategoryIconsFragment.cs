/*
 * Shows the icon picker: a grid of names from the category_icons string array, split into ten
 * titled sections by SectionedGridRecyclerViewAdapter, with a toggle between filled and outline
 * icon styles. The style is stored as the category_icon_style_pref option. Changing it redraws the
 * grid, shows a one-time hint, and sets styleChanged so that Up returns an OK result. The starting
 * icon arrives as the "icon" argument from newInstance.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using static AndroidX.Activity.Result.Contract.ActivityResultContracts;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Button;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using System;
using System.Collections.Generic;
using System.Text;
using Math = System.Math;


namespace SpendingTracker.Views {
    public class CategoryIconsFragment : MySherlockFragment {
		string currentIcon;
		/// <summary>
		/// Set by style_CheckedChange and read by the Up handler.
		/// </summary>
		bool styleChanged;
		
		SectionedGridRecyclerViewAdapter sectionedAdapter;
		


        #region == Lifecycle =======================================================

        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
			
			currentIcon = Arguments.GetString("icon");
			
			HasOptionsMenu = true;
        }
		
		public override void OnResume() {
			base.OnResume();
		}

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var view = inflater.Inflate(Resource.Layout.category_icons, null);
			
			if (NavUtils.GetParentActivityName(Activity) != null) {
				((AndroidX.AppCompat.App.AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			}
			
			var toggle = view.FindViewById<MaterialButtonToggleGroup>(Resource.Id.style);
			// The toggle starts on outline only when the option is exactly "outline"; any other
			// value, or none, selects filled.
			toggle.Check(Utils.getOptionValueForKey("category_icon_style_pref") as string == "outline" ? Resource.Id.outline : Resource.Id.filled);
			toggle.ButtonChecked += style_CheckedChange;
			
			var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);
			recyclerView.HasFixedSize = true;
			// use a grid layout manager			
			var displayMetrics = Context.Resources.DisplayMetrics;
	        // Width in dp less 20, split into columns of about 46 dp and rounded to the nearest.
	        // Example: 1080 px at density 2.625 is about 411.4 dp; minus 20 gives 391.4, divided
	        // by 46 gives 8.51, and adding 0.5 gives 9.01, so 9 columns.
	        float width = ((displayMetrics.WidthPixels / displayMetrics.Density) - 20);
	        int columns = (int)(width / 46 + 0.5); // +0.5 for correct rounding to int.
			// The layout manager is set before the adapter is built, because the adapter
			// constructor reads it as a GridLayoutManager.
			recyclerView.SetLayoutManager(new GridLayoutManager(Activity, columns));
			
			
			// icon_sections needs at least ten titles.
			var sections = Resources.GetStringArray(Resource.Array.icon_sections);
            var titles = new List<SectionedGridRecyclerViewAdapter.Section>();
			// Each number is the category_icons index where a section starts and must stay
			// ascending. The first section covers 0 to 13, and headers shift positions, so icon 14
			// shows at adapter position 15.
			titles.Add(new SectionedGridRecyclerViewAdapter.Section(00, sections[0]));
            titles.Add(new SectionedGridRecyclerViewAdapter.Section(14, sections[1]));
            titles.Add(new SectionedGridRecyclerViewAdapter.Section(42, sections[2]));
            titles.Add(new SectionedGridRecyclerViewAdapter.Section(65, sections[3]));
            titles.Add(new SectionedGridRecyclerViewAdapter.Section(80, sections[4]));
            titles.Add(new SectionedGridRecyclerViewAdapter.Section(113, sections[5]));
            titles.Add(new SectionedGridRecyclerViewAdapter.Section(137, sections[6]));
            titles.Add(new SectionedGridRecyclerViewAdapter.Section(161, sections[7]));
            titles.Add(new SectionedGridRecyclerViewAdapter.Section(184, sections[8]));
            titles.Add(new SectionedGridRecyclerViewAdapter.Section(213, sections[9]));

            var simpleAdapter = new SimpleAdapter(Activity, Resources.GetStringArray(Resource.Array.category_icons));
			sectionedAdapter = new SectionedGridRecyclerViewAdapter(Activity, recyclerView, simpleAdapter);
			// Sections are set before the adapter is attached.
			sectionedAdapter.setSections(titles);
			recyclerView.SetAdapter(sectionedAdapter);
            
            return view;
        }
		#endregion
		
		
		#region == Menu  ===========================================================			
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) {
			base.OnCreateOptionsMenu(menu, inflater);
		}
		
		public override bool OnOptionsItemSelected(IMenuItem item) {
			switch (item.ItemId) {
				case Android.Resource.Id.Home:	
					// Up returns OK only after a style change; the intent carries no icon or
					// requestCode.
					if(styleChanged) {
						Intent intent = new Intent(Activity, typeof(CategoryIconsActivity));
						Activity.SetResult(Android.App.Result.Ok, intent);
					}
					Activity.Finish();
					return true;
			}
            
            return base.OnOptionsItemSelected(item);
		}
		#endregion
		
		
		#region == Control events ==================================================
		
		void style_CheckedChange(object sender, MaterialButtonToggleGroup.ButtonCheckedEventArgs e) {
			// The group reports the unchecked button too; only the newly checked one (P2 true)
			// acts, and P1 is its id.
			if(!e.P2) {
				return;
			}
			
			switch(e.P1) {
				case Resource.Id.filled:	
					Utils.setOptionValueForKey("category_icon_style_pref", "filled");
					break;
				case Resource.Id.outline:	
					Utils.setOptionValueForKey("category_icon_style_pref", "outline");
					break;
			}
			
			// Redraws every cell in the new style.
			sectionedAdapter.NotifyDataSetChanged();
			
			// The hint appears once; the flag is stored before the alert is shown.
			if(!Utils.optionEnabled("hint_outline_icon")) {
				Utils.setOptionValueForKey("hint_outline_icon", true);
				
				
				var style = Utils.getOptionValueForKey("category_icon_style_pref") as string == "outline" ? "an outline" : "a filled";
				
				SpendingTracker.ViewModels.ViewModelLocator.AlertService.showAsync(Utils.localisedString($"Category icons will now be displayed in {style} style throughout the app.\n\nYou can also adjust this option in the 'Settings -> User Interface' area."), AlertType.Info);
			}
			
			styleChanged = true;
		}
		
		
		#endregion

		
		#region == Factory methods =================================================
		
		/// <summary>
		/// The icon goes into the arguments, and OnCreate reads it into currentIcon.
		/// </summary>
		public static CategoryIconsFragment newInstance(string icon) {
			var bundle = new Bundle();
			bundle.PutString("icon", icon);
			
			var fragment = new CategoryIconsFragment() {
				Arguments = bundle
			};
			
			return fragment;
		}
		
		#endregion
	}
}
