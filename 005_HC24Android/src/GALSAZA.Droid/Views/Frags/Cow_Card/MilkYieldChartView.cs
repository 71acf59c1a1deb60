/*
 * Declares the milk-yield chart fragment. It calls InitData directly, skipping the base
 * empty-series check and the parent error update.
 */
using Android.Views;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace HC24Android.Views.Frags.Cow_Card
{
    [MvxFragmentPresentation(ViewModelType = typeof(CowChartsViewModel))]
    public class MilkYieldChartView : ChartView
    {
        protected override void SetChartType()
        {
            InitData();
        }
    }
}
