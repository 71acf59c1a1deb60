/*
 * Fills each row of a heat-stress group report. The base GetView supplies the row view and the
 * Key, Cell1Value and Cell2Value fields, which this override then writes from the
 * HeatStressReportRecord at that position. Both cells get a percent suffix, and Cell1 also gets a
 * trend arrow.
 */
using Android.Content;
using Android.Views;
using GALSAZA.Core.Models;
using HC24Android.Helpers;

namespace HC24Android
{
    public class HeatStressGroupAdapter : ReportAdapter
    {
        public HeatStressGroupAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, Context context)
            : base(layoutInflater, items, layoutResource, false, context)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = base.GetView(position, convertView, parent);
            // Every item must be a HeatStressReportRecord, or this cast throws
            // InvalidCastException.
            HeatStressReportRecord hsRecord = ((HeatStressReportRecord)Items[position]);
            Key.Text = hsRecord.GroupName;
            if (!string.IsNullOrEmpty(hsRecord.Cell1ValueText))
            {
                Cell1Value.Text = hsRecord.Cell1ValueText + "%";
            }
            else
            {
                // Clearing the text keeps a reused row view from showing an earlier row's
                // percentage.
                Cell1Value.Text = "";
            }
            if (!string.IsNullOrEmpty(hsRecord.Cell2ValueText))
            {
                Cell2Value.Text = hsRecord.Cell2ValueText + "%";
            }
            else
            {
                Cell2Value.Text = "";
            }
            // Only the heavy-breathing trend drives an icon, and only on Cell1. A worrisome
            // increase shows a down arrow and a normal increase an up arrow. For any other trend
            // value the drawable already on the view is left as it is.
            if (hsRecord.HeavyBreathingTrend == OverHeatTrendTypes.IncreaseWorrisome)
            {
                Cell1Value.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.trend_down_small, 0);
            }
            else if (hsRecord.HeavyBreathingTrend == OverHeatTrendTypes.IncreaseNormal)
            {
                Cell1Value.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.trend_up_small, 0);
            }
            else if (hsRecord.HeavyBreathingTrend == OverHeatTrendTypes.NoChange)
            {
                Cell1Value.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.trend_right_small, 0);
            }
            // Compound drawable padding is in pixels, so the 50-pixel gap does not scale with
            // screen density.
            Cell1Value.CompoundDrawablePadding = 50;
            return view;
        }
    }
}
