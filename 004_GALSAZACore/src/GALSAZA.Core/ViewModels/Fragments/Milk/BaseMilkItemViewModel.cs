/*
 * Base for milk item view models that show two labelled bars. Subclasses supply the bar titles.
 * Callers set the raw bar values and then call InitBars, which turns each value into a fill
 * fraction of its total through SetBar. HeaderTitle and TotalCows raise change notifications when
 * set; the bar values and percentages are plain properties.
 */
using GALSAZA.Core.Infra.MvvmFramwork;

namespace GALSAZA.Core.ViewModels.Fragments.Milk
{
    public abstract class BaseMilkItemViewModel : BaseViewModel
    {
        public int CurrentPage;
        public int NumPages;
        string _headerTitle;
        int _totalCows;

        public abstract string BarTopTitle { get; }
        public abstract string BarBottomTitle { get; }

        public virtual string HeaderTitle
        {
            get => _headerTitle;
            set
            {
                _headerTitle = value;
                RaisePropertyChanged(nameof(HeaderTitle));
            }

        }
        public int TotalCows
        {
            get => _totalCows;
            set
            {
                _totalCows = value;
                RaisePropertyChanged(nameof(TotalCows));
            }
        }

        public double BarTopValue { get; set; }
        public double PercentTop { get; set; }
        public double BarBottomValue { get; set; }
        public double PercentBottom { get; set; }

        /// <summary>
        /// Reads BarTopValue and BarBottomValue, so set both before calling.
        /// </summary>
        public void InitBars(double topBarTotal, double bottomBarTotal)
        {
            PercentTop = SetBar(BarTopValue, topBarTotal);
            PercentBottom = SetBar(BarBottomValue, bottomBarTotal);
        }

        /// <summary>
        /// Returns the fill fraction rounded down to one decimal and never below 0.1. For example,
        /// 37 of 100 gives 3.7, truncated to 3, then 0.3; 5 of 100 gives 0, which is raised to 0.1.
        /// Nothing caps the upper end, so 150 of 100 gives 1.5.
        /// </summary>
        public double SetBar(double barValue, double barTotal)
        {
            // Checked first so that an exact match, including 0 of 0, gives a full bar rather than
            // the minimum.
            if (barValue == barTotal) { return 1; }

            const double minimumScale = 0.1;

            if (barValue == 0 || barTotal == 0)
                return minimumScale;

            double value = (int)((double)barValue / (double)barTotal * 10.0);

            value /= 10.0;

            if (value < minimumScale)
                return minimumScale;

            return value;
        }
    }
}
