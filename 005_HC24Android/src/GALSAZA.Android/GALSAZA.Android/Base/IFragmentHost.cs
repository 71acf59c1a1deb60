using MvvmCross.ViewModels;

namespace HC24Android
{
    /// <summary>
    /// An activity that shows the fragments of the view models registered with the CustomPresenter.
    /// </summary>
    public interface IFragmentHost
    {
        bool Show(MvxViewModelRequest request);
    }
}
