/*
 * A horizontal pair of spinners, inflated from repeat_frequency, for choosing how often something
 * repeats. The first child picks a period and the second a type, each filled from a string array
 * resource. The ItemSelected handlers copy the chosen positions into Period and Type, which hold
 * list indices rather than the item strings.
 */
using System;
using Android.Content;
using Android.Widget;
using Android.Views;

namespace SpendingTracker.Views
{
    public class RepeatFrequency : LinearLayout
    {
        public int Period { get; set; }
        public int Type { get; set; }

        public RepeatFrequency(Context context, int startPeriod, int startType) : base(context)
        {
            Orientation = Orientation.Horizontal;

            SetGravity(GravityFlags.Center);

            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.repeat_frequency, this, true);
            
            // Period Spinner

            var periodSpinner = (Spinner)GetChildAt(0);

            var periodAdapter = new SpinnerArrayAdapter(Context, Resources.GetStringArray(Resource.Array.repeat_period_array));
            periodAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            periodSpinner.Adapter = periodAdapter;
            periodSpinner.ItemSelected += periodSpinner_ItemSelected;
            // startPeriod is an index into repeat_period_array, the same index space Period uses;
            // the selection is set without animation.
            periodSpinner.SetSelection(startPeriod, false);
            
            // Type Spinner
            
            var typeSpinner = (Spinner)GetChildAt(1);

            var typeAdapter = new SpinnerArrayAdapter(Context, Resources.GetStringArray(Resource.Array.repeat_type_array));
            typeAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            typeSpinner.Adapter = typeAdapter;
            typeSpinner.ItemSelected += typeSpinner_ItemSelected;
            typeSpinner.SetSelection(startType, false);
        }

        void periodSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Stores the index within repeat_period_array, not the displayed text.
            Period = e.Position;
        }

        void typeSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Type = e.Position;
        }
        
        /// <summary>
        /// Uses the platform simple spinner item layout for the closed spinner; GetView returns the
        /// base view unchanged.
        /// </summary>
        class SpinnerArrayAdapter : ArrayAdapter<string> 
        {
            public SpinnerArrayAdapter (Context context, string[] items) : base (context, Android.Resource.Layout.SimpleSpinnerItem, items) 
            {

            }
            
            public override View GetView (int position, View convertView, ViewGroup parent) 
            {
                View v = base.GetView (position, convertView, parent);
        
                return v;
            }
        }

        /// <summary>
        /// Declares a callback that takes a period and a type as integers.
        /// </summary>
        public interface IOnFrequencySetListener
        {
            void OnFrequencySet(int period, int type);
        }
    }
}
