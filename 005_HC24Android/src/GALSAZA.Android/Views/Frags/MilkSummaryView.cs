/*
 * Shows the milk summary page: a single-color ring, two proportional bars and two drop icons. All
 * setup runs in OnCreateView right after inflation, in this order: CreateDonut, SetProgress,
 * SetDrops. SetProgress and SetDrops look up their views in _rootView, so inflation must come
 * first. SetDrops picks the icons and text sizes by comparing the hour and days drop values.
 */
using Android.App;
using Android.Support.V4.App;
using Android.OS;
using Android.Util;
using Android.Views;
using GALSAZA.Core.ViewModels.Fragments.Milk;
using Android.Text;
using Android.Widget;
using Android.Content;
using HC24Android.Custom_Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using GColor = Android.Graphics.Color;
using Steema.TeeChart;
using HC24Android.CustomControls;
using Android.Support.V4.Content;
using HC24Android.CustomViews;

namespace HC24Android.Views.Frags
{
    public class MilkSummaryView : BaseFragmentView
    {
        public MilkSummaryViewModel _viewModel;
        private View _rootView;
        private Steema.TeeChart.TChart _donutChart;
        private Steema.TeeChart.Styles.Donut _donut;
        private FrameLayout _donutPlaceholder;
        private SwipeTouchListener _touchListener;

        public MilkSummaryView(MilkSummaryViewModel viewModel, SwipeTouchListener touchListener)
        {
            DataContext = viewModel;
            _viewModel = viewModel;
            _touchListener = touchListener;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.MilkSummary, null);

            _donutPlaceholder = _rootView.FindViewById<FrameLayout>(Resource.Id.MilkItem_Donut);

            CreateDonut();

            // Unlike the item page, the bars are sized here rather than in OnStart. The fragment
            // is already attached, so Context is available.
            SetProgress();

            SetDrops();


            return _rootView;
        }

        /// <summary>
        /// When HourDropValue is larger, the view found as days gets the thin drop with 26 text,
        /// and hours gets the full drop with 22. Equal values fall to the else branch, which gives
        /// days the full drop with 22 and hours the thin drop with 26.
        /// </summary>
        public void SetDrops()
        {
            ImageView days = _rootView.FindViewById<ImageView>(Resource.Id.MilkSummary_ImageTodayDrop);
            ImageView hours = _rootView.FindViewById<ImageView>(Resource.Id.MilkSummary_ImageMonthDrop);
            TextView dValue = _rootView.FindViewById<TextView>(Resource.Id.MilkSummary_textViewDaysDrop);
            TextView hValue = _rootView.FindViewById<TextView>(Resource.Id.MilkSummary_textViewHourDrop);

            if (_viewModel.HourDropValue > _viewModel.DaysDropValue)
            {

                days.SetImageResource(Resource.Drawable.drop_thin);
                dValue.TextSize = 26f;

                hours.SetImageResource(Resource.Drawable.drop);
                hValue.TextSize = 22f;
            }
            else
            {
                days.SetImageResource(Resource.Drawable.drop);
                dValue.TextSize = 22f;

                hours.SetImageResource(Resource.Drawable.drop_thin);
                hValue.TextSize = 26f;
            }
        }

        /// <summary>
        /// Uses the same arithmetic as the item page. For example, 720 pixels wide minus 60 is 660,
        /// times 0.7 is 462, and a PercentBottom of 0.25 gives a 115 pixel bar.
        /// </summary>
        public void SetProgress()
        {
            float width = Context.Resources.DisplayMetrics.WidthPixels;

            const int padding = 30;
            const int diameter = padding * 2;

            var dipDiam = (int)TypedValue.ApplyDimension(ComplexUnitType.Px, diameter, Application.Context.Resources.DisplayMetrics);

            width = (width - dipDiam);

            var topProgBar = _rootView.FindViewById<View>(Resource.Id.SectionTop);
            var bottomProgBar = _rootView.FindViewById<View>(Resource.Id.SectionBottom);

            var value = width * 0.7;

            topProgBar.LayoutParameters.Width = (int)(value * _viewModel.PercentTop);
            bottomProgBar.LayoutParameters.Width = (int)(value * _viewModel.PercentBottom);
        }


        /// <summary>
        /// Draws a complete ring in one color by adding a single slice. DonutPercent 90 makes it
        /// thinner than the item page's ring of 80.
        /// </summary>
        public void CreateDonut()
        {
            _donutChart = new NonTouchChart(_donutPlaceholder.Context);
            _donutChart.Panel.Gradient.Visible = false;
            _donutChart.Aspect.View3D = false;
            // Attaching the swipe listener here lets swipes that start on the ring still move the
            // pager.
            _donutChart.SetOnTouchListener(_touchListener);
            _donutChart.Legend.Visible = false;
            _donutChart.Header.Visible = false;

            var color1 = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.ElementDark));
            var resColor1 = System.Drawing.Color.FromArgb(color1.ToArgb());

            _donut = new Steema.TeeChart.Styles.Donut(_donutChart.Chart);
            _donut.DonutPercent = 90;
            _donut.AutoCircleResize = false;
            _donut.Pen.Visible = false;
            _donut.Marks.Visible = false;

            // With only one slice, its value of 100 fills the whole circle; any positive value
            // would do the same.
            _donut.Add(100, resColor1);

            _donutChart.Panel.Gradient.Visible = false;
            _donutChart.Panel.Color = System.Drawing.Color.White;
            _donut.UniqueCustomRadius = false;
            _donut.Marks.Visible = false;

            _donut.Shadow.Visible = false;

            _donutPlaceholder.AddView(_donutChart);
        }
    }
}
