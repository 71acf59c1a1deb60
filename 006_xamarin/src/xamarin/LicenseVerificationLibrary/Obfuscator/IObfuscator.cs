namespace LicenseVerificationLibrary.Obfuscator
{
    /// <summary>
    /// The same key must be passed to both methods to get the input back.
    /// </summary>
    public interface IObfuscator
    {
        /**
         * Obfuscates the given string.
         * @param original the string to obfuscate.
         * @return the obfuscated string.
         */
        string Obfuscate(string original, string key);

        /**
         * Undoes the obfuscation.
         * @param obfuscated the obfuscated string.
         * @return the original string.
         */
        string Unobfuscate(string obfuscated, string key);
    }
}
