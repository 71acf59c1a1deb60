/*
 * Declares a group heat-stress routine chart. After the base setup, it shows two minor ticks
 * between each pair of bottom axis labels, 6 units long, coloured with the inherited _veryDarkBlue
 * colour.
 */
using System.Drawing;
using Android.OS;
using Android.Views;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.ViewModels.Fragments;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace HC24Android.Views.Frags.Group
{
    [MvxFragmentPresentation(ViewModelType = typeof(GroupCardViewModel))]
    public class RoutineHeatStressChartView : GroupChartView
    {
        protected override void InitializeChart()
        {
            base.InitializeChart();

            _tChart.Axes.Bottom.MinorTicks.Visible = true;
            _tChart.Axes.Bottom.MinorTicks.Color = Color.FromArgb(_veryDarkBlue.ToArgb());
            _tChart.Axes.Bottom.MinorTickCount = 2;
            _tChart.Axes.Bottom.MinorTicks.Length = 6;
        }
    }
}
