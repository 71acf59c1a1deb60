using Android.Support.V4.App;
using HC24Android.Views.Frags.Group;

namespace HC24Android.Adapters
{
    /// <summary>
    /// The group card's chart pages: rumination, activity, heat stress.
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
                case 0: return new RoutineRuminationChartView();
                case 1: return new RoutineActivityChartView();
                default: return new RoutineHeatStressChartView();
            }
        }
    }
}
