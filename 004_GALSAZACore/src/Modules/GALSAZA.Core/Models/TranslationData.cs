/*
 * A locale's translations, keyed by string, each with a singular and a plural form, plus a version
 * number.
 */
using GALSAZA.Core.Settings;
using System.Collections.Generic;

namespace GALSAZA.Core.Models
{
    public class LanguageTranslation
    {
        public string Locale { get; set; }
        public Dictionary<string, TranslationValues> Translations { get; set; }
        public float TranslationVersion { get; set; }

        public LanguageTranslation()
        {
            Translations = new Dictionary<string, TranslationValues>();
            // Reads the session locale when constructed, so LocalSettings.Session must already be
            // set. The version starts at 0.
            Locale = LocalSettings.Session.UserLocale;
            TranslationVersion = 0;
        }
    }

    public class TranslationValues
    {
        public string SingleForm { get; set; }
        public string PluralForm { get; set; }
    }
}
