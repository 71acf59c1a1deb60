/*
 * Shows a chart legend. It is a row of coloured swatches, each followed by a category name, built
 * from view models and a list of colours matched to them by position. Only the constructor that
 * takes attributes inflates the layout, and addLegendItems relies on that layout being there.
 */
using System;
using Android.OS;
using Android.Runtime;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Util;
using System.Drawing;
using Android.Views;
using SpendingTracker.Utilities;

namespace SpendingTracker.Views
{
	public class LegendView : FrameLayout
	{
		public LegendView(Context context) : base(context){

		}

		public LegendView(Context context, IAttributeSet attributes) : base(context, attributes) {
			var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.LegendView, this, true);
		}

		public int Period { get; set; }
		public int Type { get; set; }

        public void addLegendItems(Context context, Collection<SpendingTracker.ViewModels.TransactionViewModel> categories, IList<System.Drawing.Color> colours) {
			// The first child is the root of the inflated layout. Clearing the legend first means
			// that calling this again replaces the items instead of adding to them.
			var legend = (LinearLayout)GetChildAt(0).FindViewById(Resource.Id.legend);
			legend.RemoveAllViews();
            int i = 0;
			foreach (var category in categories) {
                string name = category.CategoryName;
				// Colours are matched to categories by index, so colours needs at least as many
				// entries as categories has.
				System.Drawing.Color color = colours[i];
				var colorView = new View(context);
				colorView.LayoutParameters = new LinearLayout.LayoutParams(Utils.getDP(12), Utils.getDP(9));
				((LinearLayout.LayoutParams)colorView.LayoutParameters).SetMargins(Utils.getDP(10), Utils.getDP(9), 0, Utils.getDP(8));
				// Alpha is forced to 255, so any transparency in the source colour is dropped.
				colorView.SetBackgroundColor(Android.Graphics.Color.Argb(255, color.R, color.G, color.B));

            	var nameTextView = new TextView(context);
            	// The values -2 and -1 are WRAP_CONTENT width and MATCH_PARENT height, which lets
            	// Gravity.Center centre the name vertically beside its swatch.
            	nameTextView.LayoutParameters = new LinearLayout.LayoutParams(-2, -1);
				((LinearLayout.LayoutParams)nameTextView.LayoutParameters).LeftMargin = Utils.getDP(5);
				// Only the last label gets a right margin, which pads the end of the row.
				if (i == categories.Count - 1)
				{
					((LinearLayout.LayoutParams)nameTextView.LayoutParameters).RightMargin = Utils.getDP(10);
				}
				nameTextView.Gravity = GravityFlags.Center;
    			nameTextView.SetTextColor(Android.Graphics.Color.Argb(255, 205, 205, 205));
            	nameTextView.TextSize = 11;
                nameTextView.Text = name;
										
				legend.AddView(colorView);
                legend.AddView(nameTextView);
                i++;
            }
			RequestLayout();
		}
	}
}
