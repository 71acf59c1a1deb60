using Android.Support.V4.App;
using HC24Android.Views.Frags.Group;

namespace HC24Android.Adapters
{
    /// <summary>
    /// The group card's chart pages in the order the card selects them: activity, rumination, heat stress.
    /// </summary>
    public class GroupFragmentAdapter : FragmentStatePagerAdapter
    {
        public GroupFragmentAdapter(FragmentManager fm) : base(fm)
        {
        }

        public override int Count => 3;

        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0: return new RoutineActivityChartView();
                case 1: return new RoutineRuminationChartView();
                default: return new RoutineHeatStressChartView();
            }
        }
    }
}
