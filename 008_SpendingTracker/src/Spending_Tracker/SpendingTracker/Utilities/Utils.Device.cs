using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Graphics.Drawable;
using SpendingTracker.Managers;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Utilities
{
    /// <summary>
    /// The rest of Utils: screen and density helpers, colours, icons, lists for dialogs and the ad switches.
    /// </summary>
    public static partial class Utils
    {
        #region Screen

        static Resources resources => Application.Context.Resources;

        public static int getDP(float dp)
        {
            return (int)Math.Round(dp * resources.DisplayMetrics.Density);
        }

        public static int dpToPx(float dp)
        {
            return getDP(dp);
        }

        public static int getSP(int sp)
        {
            return (int)Math.Round(sp * resources.DisplayMetrics.ScaledDensity);
        }

        public static bool isTablet()
        {
            var metrics = resources.DisplayMetrics;
            return Math.Min(metrics.WidthPixels, metrics.HeightPixels) / metrics.Density >= 600;
        }

        public static bool isPortrait()
        {
            return resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait;
        }

        public static bool isLandscape()
        {
            return !isPortrait();
        }

        public static bool isLandscapeValue()
        {
            return resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape;
        }

        public static int getDeviceHeight(Context context)
        {
            return context.Resources.DisplayMetrics.HeightPixels;
        }

        public static int getDeviceWidth(Context context)
        {
            return context.Resources.DisplayMetrics.WidthPixels;
        }

        public static int getDeviceDPHeight(Context context)
        {
            return (int)(context.Resources.DisplayMetrics.HeightPixels / context.Resources.DisplayMetrics.Density);
        }

        public static bool isHdpi()
        {
            return resources.DisplayMetrics.Density >= 1.5f && resources.DisplayMetrics.Density < 2f;
        }

        public static bool isXhdpi()
        {
            return resources.DisplayMetrics.Density >= 2f && resources.DisplayMetrics.Density < 3f;
        }

        public static bool isXxhdpi()
        {
            return resources.DisplayMetrics.Density >= 3f && resources.DisplayMetrics.Density < 4f;
        }

        public static bool isXxxhdpi()
        {
            return resources.DisplayMetrics.Density >= 4f;
        }

        #endregion

        #region Colours and icons

        public static Color getColour(int colourResource)
        {
            return resources.GetColor(colourResource);
        }

        public static string getStringFromColour(Color colour)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", colour.R, colour.G, colour.B);
        }

        public static Drawable tintDrawable(this Drawable drawable, int colourResource)
        {
            if (drawable == null)
            {
                return null;
            }
            drawable = DrawableCompat.Wrap(drawable);
            DrawableCompat.SetTint(drawable, getColour(colourResource));
            return drawable;
        }

        /// <summary>
        /// The drawable name of a category icon ("172-pricetag"), in the chosen icon style.
        /// </summary>
        public static string iconImageName(string icon)
        {
            if (string.IsNullOrEmpty(icon))
            {
                return null;
            }
            string name = "icon_" + icon.Replace('-', '_').ToLowerInvariant();
            return getOptionValueForKey("category_icon_style_pref") as string == "outline" ? name + "_outline" : name;
        }

        #endregion

        #region Formatting

        public static List<Java.Lang.ICharSequence> toJavaStrings(IEnumerable<string> strings)
        {
            return strings.Select(s => (Java.Lang.ICharSequence)new Java.Lang.String(s)).ToList();
        }

        public static string formatBalance(double balance)
        {
            var formatter = ViewModelLocator.AppService.getCurrencyFormatter();
            return balance > 0 ? "+" + string.Format(formatter, "{0:C2}", balance) : string.Format(formatter, "{0:C2}", balance);
        }

        public static int parseInt(string text)
        {
            return int.TryParse(text, out int value) ? value : 0;
        }

        #endregion

        #region Ads and feedback

        /// <summary>
        /// Banner ads show unless the Pro Upgrade was bought.
        /// </summary>
        public static bool showAds()
        {
            return !optionEnabled(ManagerFactory.PRO_UPGRADE);
        }

        public static bool showInterstitialAds()
        {
            return showAds();
        }

        public static bool allowFeedback()
        {
            return true;
        }

        #endregion
    }
}
