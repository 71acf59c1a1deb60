/*
 * Feeds the milk pager with fragments built up front in the constructor, one per view model, in
 * list order. GetItem hands back those same instances rather than creating new ones. Every page
 * shares the given swipe listener.
 */
using Android.Content;
using GALSAZA.Core.ViewModels.Fragments;
using GALSAZA.Core.ViewModels.Fragments.Milk;
using System.Collections.Generic;
using Android.Support.V4.App;
using HC24Android.CustomControls;

namespace HC24Android.Views.Frags
{
    public class MilkFragmentAdapter : FragmentStatePagerAdapter
    {
        private List<BaseFragmentView> _items;

       
        public MilkFragmentAdapter(FragmentManager fm, List<BaseMilkItemViewModel> viewModels, Android.Support.V4.View.ViewPager viewPager, SwipeTouchListener touchListener) : base(fm)
        {
          
            _items = new List<BaseFragmentView>();

            foreach(var vm in viewModels)
            {
                // Summary view models get the summary page. Any other type is cast to
                // RecordItemViewModel, which throws InvalidCastException if it is not one.
                if(vm is MilkSummaryViewModel)
                    _items.Add(new MilkSummaryView((MilkSummaryViewModel)vm, touchListener));
                else
                _items.Add(new MilkItemView((RecordItemViewModel) vm, touchListener));
            }
        }

        public override int Count
        {
            // A missing list counts as zero pages.
            get { return _items == null ? 0 : _items.Count; }
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            return _items[position];
        }
    }
}
