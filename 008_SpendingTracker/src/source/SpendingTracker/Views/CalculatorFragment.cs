/*
 * Fragment whose view is the calculator keypad layout, inflated with attachToRoot false so the
 * fragment manager attaches it to its container.
 */
using Android.OS;
using Android.Util;
using Android.Views;
using AndroidX.Fragment.App;

using SpendingTracker.Models;

namespace SpendingTracker.Views
{
    public class CalculatorFragment : Fragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.layout_calculator_input_view, container, false);
            return view;
        }
    }
}
