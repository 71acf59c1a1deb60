using Android.Support.V4.App;
using HC24Android.Views.Frags.Cow_Card;

namespace HC24Android.Adapters
{
    /// <summary>
    /// The cow card's chart pages, in GraphTypes order: activity and rumination change, rumination 24 h, milk yield.
    /// </summary>
    public class ChartFragmentAdapter : FragmentStatePagerAdapter
    {
        public ChartFragmentAdapter(FragmentManager fm) : base(fm)
        {
        }

        public override int Count => 3;

        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0: return new AtivityAndRuminationChangeChartView();
                case 1: return new ChartView();
                default: return new MilkYieldChartView();
            }
        }
    }
}
