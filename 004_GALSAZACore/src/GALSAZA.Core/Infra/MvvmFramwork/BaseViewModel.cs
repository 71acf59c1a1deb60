using MvvmCross.ViewModels;

namespace GALSAZA.Core.Infra.MvvmFramwork
{
    public abstract class BaseViewModel : MvxViewModel
    {
    }

    public abstract class BaseViewModel<T> : BaseViewModel, IMvxViewModel<T>
    {
        public T NavigationParameter { get; set; }

        public void Prepare(T parameter)
        {
            NavigationParameter = parameter;
        }
    }
}
