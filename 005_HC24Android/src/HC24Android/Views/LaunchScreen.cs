using Android.App;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Views;

namespace HC24Android.Views
{
	/// <summary>
	/// For help in development use this doc:
	/// https://github.com/MvvmCross/MvvmCross-Tutorials/tree/master/Stocky/Pre-Release/7.0%20Navigation
	/// and more documentation here:
	/// https://www.mvvmcross.com/documentation
	/// </summary>
	[Activity(Label = "GALSAZA", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class LaunchScreen : MvxSplashScreenActivity
    {
        /// <summary>
        /// NoHistory drops the splash screen from the back stack once the next view opens.
        /// </summary>
        public LaunchScreen() : base(0)
        {

        }
    }
}
