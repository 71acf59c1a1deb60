// Part of the stand-in for Java.Util.Locale: the country.
namespace Java.Util
{
	public sealed partial class Locale
	{
		public string Country => culture.Name.Contains ('-') ? culture.Name.Substring (culture.Name.IndexOf ('-') + 1) : string.Empty;
		public string DisplayCountry => culture.Name.Contains ('-') ? new System.Globalization.RegionInfo (culture.Name).EnglishName : string.Empty;
	}
}
