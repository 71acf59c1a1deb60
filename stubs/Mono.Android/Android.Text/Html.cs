// Stand-in for Android.Text.Html: HTML to its plain text.
using System.Text.RegularExpressions;

namespace Android.Text
{
	public partial class Html : Java.Lang.Object
	{
		public static ISpanned FromHtml (string source) => new SpannableStringBuilder (Plain (source));
		public static ISpanned FromHtml (string source, FromHtmlOptions flags) => FromHtml (source);

		static string Plain (string html) =>
			System.Net.WebUtility.HtmlDecode (Regex.Replace (Regex.Replace (html ?? string.Empty, "<br\\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", string.Empty));
	}
}
