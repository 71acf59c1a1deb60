/*
 * Shows one milk record as a fragment page, with a two-slice flat donut chart and two horizontal
 * bars. OnCreateView inflates the bound layout, finds the placeholder frame and builds the donut
 * into it. OnStart then sizes the bars from the view model's top and bottom percentages.
 * CreateDonut needs the placeholder found in OnCreateView, and SetProgress needs _rootView, so the
 * order OnCreateView, then OnStart, must hold.
 */
using Android.App;
using Android.Support.V4.App;
using Android.OS;
using Android.Util;
using Android.Views;
using GALSAZA.Core.ViewModels.Fragments.Milk;
using Steema.TeeChart;
using HC24Android.CustomControls;
using Android.Content;
using HC24Android.CustomViews;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Widget;
using Android.Support.V4.Content;

using Color = Android.Graphics.Color;
using Bitmap = Android.Graphics.Bitmap;
using GColor = Android.Graphics.Color;


namespace HC24Android.Views.Frags
{
    public class MilkItemView : BaseFragmentView
    {
        private RecordItemViewModel _viewModel;
        private View _rootView;
        private Steema.TeeChart.TChart _donutChart;
        private Steema.TeeChart.Styles.Donut _donut;
        private int _donutTextFontSize;
        private FrameLayout _donutPlaceholder;
        private SwipeTouchListener _touchListener;
       
        /// <summary>
        /// Setting DataContext lets the MvvmCross bindings in the inflated layout resolve against
        /// the view model. The typed copy feeds the chart values and bar percentages directly.
        /// </summary>
        public MilkItemView(RecordItemViewModel viewModel, SwipeTouchListener touchListener)
        {
            DataContext = viewModel;
            _viewModel = viewModel;
            _touchListener = touchListener;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The layout is inflated with no parent, and the fragment framework attaches the
            // returned view itself.
            _rootView = this.BindingInflate(Resource.Layout.MilkItems, null);
            _donutPlaceholder = _rootView.FindViewById<FrameLayout>(Resource.Id.MilkItem_Donut);
           
            CreateDonut();
            return _rootView;
        }

        public override void OnStart()
        {
            base.OnStart();
            SetProgress();
        }

        /// <summary>
        /// Bar widths are 70 percent of the screen width less 60 pixels, scaled by each percentage.
        /// For example, 1080 pixels wide gives 1020, then 714, and a PercentTop of 0.5 gives a 357
        /// pixel bar. A value of 1 fills the whole 714, and values above 1 run past it.
        /// </summary>
        public void SetProgress()
        {
            float width = Context.Resources.DisplayMetrics.WidthPixels;

            const int padding = 30;
            const int diameter = padding * 2;

            // With the Px unit, ApplyDimension returns the value unchanged, so exactly 60 pixels
            // (30 per side) come off the width.
            var dipDiam = (int)TypedValue.ApplyDimension(ComplexUnitType.Px, diameter, Application.Context.Resources.DisplayMetrics);

            width = (width - dipDiam);
            
            var topProgBar = _rootView.FindViewById<View>(Resource.Id.SectionTop);
            var bottomProgBar = _rootView.FindViewById<View>(Resource.Id.SectionBottom);

            var value = width * 0.7;
         
            topProgBar.LayoutParameters.Width = (int)(value * _viewModel.PercentTop);
            bottomProgBar.LayoutParameters.Width = (int)(value * _viewModel.PercentBottom);
        }


        /// <summary>
        /// Builds a flat, legend-less, header-less donut with two slices and adds it to the
        /// placeholder frame. It must run after _donutPlaceholder is found.
        /// </summary>
        public void CreateDonut()
        {
            _donutChart = new NonTouchChart(_donutPlaceholder.Context);

            _donutChart.Panel.Gradient.Visible = false;

            _donutChart.Aspect.View3D = false;
            _donutChart.Legend.Visible = false;
            _donutChart.Header.Visible = false;

            // TeeChart takes System.Drawing colors, so the Android resource color is packed to
            // ARGB and rebuilt.
            var color1 = new GColor(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.RecordGreen));
            var resColor1 = System.Drawing.Color.FromArgb(color1.ToArgb());

            var color2 = new GColor(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.ElementDark));
            var resColor2 = System.Drawing.Color.FromArgb(color2.ToArgb());

            _donut = new Steema.TeeChart.Styles.Donut(_donutChart.Chart);
            // The hole takes 80 percent of the radius, which leaves a thin ring.
            _donut.DonutPercent = 80;
            _donut.AutoCircleResize = false;
            _donut.Pen.Visible = false;
            _donut.Marks.Visible = false;

            // Slice sizes are proportional: values of 30 and 10 draw 75 percent green and 25
            // percent dark.
            _donut.Add(_viewModel.IndetifiedCowValue, resColor1);
            _donut.Add(_viewModel.NotIndetifiedCowValue, resColor2);

            _donutChart.Panel.Gradient.Visible = false;
            _donutChart.Panel.Color = System.Drawing.Color.White;
            _donut.UniqueCustomRadius = false;
            _donut.Marks.Visible = false;

            _donut.Shadow.Visible = false;

            // The chart gets the same swipe listener the pager uses, so a swipe made over the
            // chart still turns pages.
            _donutChart.SetOnTouchListener(_touchListener);
            _donutPlaceholder.AddView(_donutChart);
        }

        private void BerforeDrowDonut(object sender, Steema.TeeChart.Drawing.Graphics3D g)
        {
            Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeResource(Context.Resources, Resources.GetIdentifier("cow_selected", "drawable", Activity.PackageName));
            int dim = _donutTextFontSize;

            int posX = _donutTextFontSize;
            int posY = _donutTextFontSize;
            g.Draw(new System.Drawing.Rectangle(posX, posY, dim, dim), bitmap, false);
        }
    }
}
