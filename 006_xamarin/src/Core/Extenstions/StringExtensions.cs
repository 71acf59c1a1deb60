/*
 * Adds string extensions that change only the first character's case, using the current culture;
 * an empty string makes First() throw.
 */
using System;
using System.Linq;

namespace QuavaRel.DiagnosticApp.Core.Extenstions
{
    public static class StringExtensions{

        public static string FirstToUpper(this string input)
        {
            var firstChar = input.First();
            return firstChar.ToString().ToUpper() + input.Substring(1);
        }
        public static string FirstToLower(this string input)
        {
            var firstChar = input.First();
            return firstChar.ToString().ToLower() + input.Substring(1);
        }
    }
}
