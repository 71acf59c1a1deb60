// Stand-in for Java.Util.Locale (Mono.Android): the device's language; the default follows the host's current UI
// culture (a test or the Device switches it to zh).
using Android.Runtime;

namespace Java.Util
{
	[Register ("java/util/Locale", DoNotGenerateAcw = true)]
	public sealed partial class Locale : Java.Lang.Object
	{
		readonly System.Globalization.CultureInfo culture;

		Locale (System.Globalization.CultureInfo culture)
		{
			this.culture = culture;
		}

		public static Locale Default => new Locale (System.Globalization.CultureInfo.CurrentUICulture);

		public string Language => culture.TwoLetterISOLanguageName == "iv" ? "en" : culture.TwoLetterISOLanguageName;

		public override string ToString () => culture.Name.Replace ('-', '_');
	}
}
