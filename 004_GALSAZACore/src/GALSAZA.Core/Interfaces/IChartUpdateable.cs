using MvvmCross.ViewModels;

namespace GALSAZA.Core.Interfaces
{
    public interface IChartUpdateable
    {
        void OnChartsChanged(MvxViewModel viewModel);
    }
}
