/*
 * Holds one localized string: the language ID, the rule that produced it, its text, and optionally
 * the XML element it came from. Only LangId is fixed after construction; Value, Rule and Element
 * can be reassigned, and the constructor leaves Element unset.
 */
using System.Xml.Linq;

namespace QuavaRel.StandardLib.Utils
{
    public class LocalizationItem
    {
        public LocalizationItem(string langId, LocalizationRule rule, string value)
        {
            LangId = langId;
            Rule = rule;
            Value = value;
        }

        /// <summary>
        /// Gets language ID.
        /// </summary>
        public string LangId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets value.
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        public XElement Element
        {
            get;
            set;
        }

        public LocalizationRule Rule
        {
            get;
            set;
        }
    }
    }
