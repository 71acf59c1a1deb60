/*
 * Holds the default language and the optional languages of a set-language result; DataModel passes
 * it as the inner args of SetLanguageResult.
 */
namespace QuavaRel.MenuProtocol.EventArgs
{
    internal class SetLanguageResultEventArgs : System.EventArgs
    {
        public SetLanguageResultEventArgs(string defaultLanguage, string[] optionalLanguages)
        {
            DefaultLanguage = defaultLanguage;
            OptionalLanguages = optionalLanguages;
        }

        public string DefaultLanguage { get; private set; }

        public string[] OptionalLanguages { get; private set; }
    }
}
