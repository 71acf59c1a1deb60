using Android.Graphics;

namespace HC24Android
{
    /// <summary>
    /// The app's four Guardian Sans weights.
    /// </summary>
    public class TypefaceFactory
    {
        private static TypefaceFactory _instance;

        public static TypefaceFactory GetInstance()
        {
            return _instance ?? (_instance = new TypefaceFactory());
        }

        public Typeface GuardianSansLight { get; } = Typeface.Create("GuardianSans-Light", TypefaceStyle.Normal);
        public Typeface GuardianSansRegular { get; } = Typeface.Create("GuardianSans-Regular", TypefaceStyle.Normal);
        public Typeface GuardianSansSemiBold { get; } = Typeface.Create("GuardianSans-Semibold", TypefaceStyle.Normal);
        public Typeface GuardianSansThin { get; } = Typeface.Create("GuardianSans-Thin", TypefaceStyle.Normal);
    }
}
