/*
 * Declares a group rumination routine chart. It applies the base GroupChartView setup, then hides
 * the bottom axis minor ticks.
 */
using Android.OS;
using Android.Views;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.ViewModels.Fragments;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace HC24Android.Views.Frags.Group
{
    [MvxFragmentPresentation(ViewModelType = typeof(GroupCardViewModel))]
    public class RoutineRuminationChartView : GroupChartView
    {
        protected override void InitializeChart()
        {
            base.InitializeChart();

            _tChart.Axes.Bottom.MinorTicks.Visible = false;
        }
    }
}
