// Stand-in for MvvmCross (MvvmCross.Mvx): the static entry to the IoC container.
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        private static IMvxIoCProvider _ioCProvider;

        public static IMvxIoCProvider IoCProvider
        {
            get { return _ioCProvider ?? (_ioCProvider = new MvxIoCContainer()); }
            set { _ioCProvider = value; }
        }
    }
}
