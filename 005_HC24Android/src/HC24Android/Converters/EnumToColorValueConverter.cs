using Android.Graphics;
using GALSAZA.Core.Models.Enums;

namespace HC24Android.Converters
{
    /// <summary>
    /// The app's colour for each chart legend colour.
    /// </summary>
    public static class EnumToColorValueConverter
    {
        public static Color ConvertColor(ColorsEnum color)
        {
            switch (color)
            {
                case ColorsEnum.BlueDark: return Color.ParseColor("#233442");
                case ColorsEnum.Turquoise: return Color.ParseColor("#55C2B8");
                case ColorsEnum.TurquoiseDark: return Color.ParseColor("#00A5A8");
                case ColorsEnum.TurquoiseLight: return Color.ParseColor("#A9E0DB");
                case ColorsEnum.Yellow: return Color.ParseColor("#FFCB05");
                case ColorsEnum.Orange: return Color.ParseColor("#F5A623");
                case ColorsEnum.Blue: return Color.ParseColor("#2F80ED");
                case ColorsEnum.Red: return Color.ParseColor("#D0021B");
                default: return Color.ParseColor("#56CCF2");
            }
        }
    }
}
