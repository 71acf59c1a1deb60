/*
 * Three policy server response values with fixed numeric codes.
 */
using System.Reflection;

namespace LicenseVerificationLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum PolicyServerResponse
    {
        t1 = 0x100,
        t2 = 0x231,
        t3 = 0x123
    }
}
