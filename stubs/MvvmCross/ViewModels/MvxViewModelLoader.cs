// Stand-in for MvvmCross.ViewModels.IMvxViewModelLoader: builds a view model through the IoC container and runs Prepare.
using System;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, object savedState, object navigationArgs = null);
        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, object savedState, object navigationArgs = null);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, object savedState, object navigationArgs = null)
        {
            var instanceRequest = request as MvxViewModelInstanceRequest;
            if (instanceRequest?.ViewModelInstance != null)
                return instanceRequest.ViewModelInstance;
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
            viewModel.Prepare();
            return viewModel;
        }

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, object savedState, object navigationArgs = null)
        {
            var viewModel = LoadViewModel(request, savedState, navigationArgs);
            (viewModel as IMvxViewModel<TParameter>)?.Prepare(param);
            return viewModel;
        }
    }
}
