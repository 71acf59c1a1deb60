using System.Collections.Generic;
using GALSAZA.Core.ViewModels;

namespace GALSAZA.Core.Services
{
    public interface IIntroFactory
    {
        List<IntroPageViewModel> GetIntroPages();
    }
}
