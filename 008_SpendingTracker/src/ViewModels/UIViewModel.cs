using System;
using GalaSoft.MvvmLight;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// Layout values shared by the screens.
    /// </summary>
    public class UIViewModel : MyViewModelBase
    {
        double adRowHeight;

        /// <summary>
        /// The height of the banner ad row; 0 when ads are not shown.
        /// </summary>
        public double AdRowHeight
        {
            get { return adRowHeight; }
            set
            {
                if (adRowHeight == value)
                {
                    return;
                }
                adRowHeight = value;
                RaisePropertyChanged(nameof(AdRowHeight));
            }
        }
    }
}
