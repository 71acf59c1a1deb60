// Stand-in for MvvmCross.Navigation.IMvxNavigationService: loads the view model (IoC + Prepare(parameter)),
// hands the request to the registered presenter, runs Initialize, and closes through the presenter.
using System;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    public class MvxNavigateEventArgs : EventArgs
    {
        public MvxNavigateEventArgs(IMvxViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public IMvxViewModel ViewModel { get; }
    }

    public interface IMvxNavigationService
    {
        event EventHandler<MvxNavigateEventArgs> BeforeNavigate;
        event EventHandler<MvxNavigateEventArgs> AfterNavigate;

        Task Navigate<TViewModel>() where TViewModel : IMvxViewModel;
        Task Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;
        Task<bool> Close(IMvxViewModel viewModel);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxViewModelLoader _viewModelLoader;

        public MvxNavigationService(IMvxViewModelLoader viewModelLoader)
        {
            _viewModelLoader = viewModelLoader;
        }

        public event EventHandler<MvxNavigateEventArgs> BeforeNavigate;
        public event EventHandler<MvxNavigateEventArgs> AfterNavigate;

        public Task Navigate<TViewModel>() where TViewModel : IMvxViewModel
        {
            return Navigate(typeof(TViewModel));
        }

        public Task Navigate(Type viewModelType)
        {
            var request = new MvxViewModelRequest(viewModelType);
            return Show(request, _viewModelLoader.LoadViewModel(request, null));
        }

        public Task Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
        {
            var request = new MvxViewModelRequest(typeof(TViewModel));
            return Show(request, _viewModelLoader.LoadViewModel(request, param, null));
        }

        public async Task<bool> Close(IMvxViewModel viewModel)
        {
            var closed = true;
            if (Mvx.IoCProvider.TryResolve(out IMvxViewPresenter presenter))
                closed = await presenter.Close(viewModel);
            viewModel.ViewDestroy(true);
            return closed;
        }

        private async Task Show(MvxViewModelRequest request, IMvxViewModel viewModel)
        {
            BeforeNavigate?.Invoke(this, new MvxNavigateEventArgs(viewModel));
            viewModel.InitializeTask = viewModel.Initialize();
            var instanceRequest = request as MvxViewModelInstanceRequest ?? new MvxViewModelInstanceRequest(viewModel);
            if (Mvx.IoCProvider.TryResolve(out IMvxViewPresenter presenter))
                await presenter.Show(instanceRequest);
            await viewModel.InitializeTask;
            AfterNavigate?.Invoke(this, new MvxNavigateEventArgs(viewModel));
        }
    }
}
