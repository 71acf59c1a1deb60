/*
 * Builds the list of intro pages, gated on the milkCapabilities feature. The constructor calls
 * LocalSettings.IsFeatureSupported, which reads LocalSettings.Configuration, so the configuration
 * must be set before this class is created. The feature counts as supported unless the
 * configuration lists it as false.
 */
using System.Collections.Generic;
using GALSAZA.Core.Models;
using GALSAZA.Core.ViewModels;
using GALSAZA.Core.Settings;

namespace GALSAZA.Core.Services
{
    public class IntroFactory : IIntroFactory
    {
        #region Fields
        List<string> _keys;
        List<string> _backgrounds;
        #endregion Fields

        #region Constructors
        public IntroFactory()
        {
            _keys = new List<string>();
            _backgrounds = new List<string>();

            if (LocalSettings.IsFeatureSupported("milkCapabilities"))
            {
                _keys.Add("FreshCowsWhatsNew");
                _backgrounds.Add("milk_intro.png");
            }
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Returns either no page or one page, with a fixed English description and the first
        /// stored background.
        /// </summary>
        public List<IntroPageViewModel> GetIntroPages()
        {
            List<IntroPageViewModel> pages = new List<IntroPageViewModel>();
            if (_backgrounds.Count > 0)
            pages.Add(new IntroPageViewModel
            {
                Description = "Milk Yield with the Shift Yield Graph",
                Background = _backgrounds[0]
            });

            return pages;
        }
        #endregion Methods
    }
}
