/*
 * String transform keyed by a second string, with its reverse.
 */
namespace LibLvl
{
    public interface IObfuscator
    {
        string Obfuscate(string original, string key);

        string Unobfuscate(string obfuscated, string key);
    }
}
