/*
 * Empty view model for the breed utility that adds nothing to BaseViewModel.
 */
using GALSAZA.Core.Infra.MvvmFramwork;
using MvvmCross.Navigation;
using MvvmCross.Plugin.WebBrowser;

namespace GALSAZA.Core.ViewModels
{
    public class BreedUtilityViewModel : BaseViewModel
    {
        public BreedUtilityViewModel()
        {
        }
    }
}
