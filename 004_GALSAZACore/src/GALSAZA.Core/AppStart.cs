using GALSAZA.Core.Helpers;
using GALSAZA.Core.Managers;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Services;
using GALSAZA.Core.Services.Web_Access;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModel;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace GALSAZA.Core
{
}
