using Android.Support.V4.App;
using GALSAZA.Core.ViewModels;
using HC24Android.Views.Frags;

namespace HC24Android.Adapters
{
    /// <summary>
    /// The intro's pages, one per page view model.
    /// </summary>
    public class IntroFragmentAdapter : FragmentStatePagerAdapter
    {
        private readonly IntroViewModel _viewModel;

        public IntroFragmentAdapter(FragmentManager fm, IntroViewModel viewModel) : base(fm)
        {
            _viewModel = viewModel;
        }

        public override int Count => _viewModel.Items?.Count ?? 0;

        public override Fragment GetItem(int position)
        {
            return new IntroPageView(_viewModel.Items[position], _viewModel);
        }
    }
}
