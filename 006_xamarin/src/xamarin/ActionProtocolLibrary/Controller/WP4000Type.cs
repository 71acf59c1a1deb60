/*
 * Value type codes stored as bytes; TypeString is another name for TypeSTR, code 9, and codes 12
 * and 15 to 17 are unassigned.
 */
namespace QuavaRel.ActionProtocol.Controller
{
    public enum WP4000Type : byte
    {
        TypeU8 = 1,
        TypeU16 = 2,
        TypeU32 = 3,
        TypeU64 = 4,
        TypeS8 = 5,
        TypeS16 = 6,
        TypeS32 = 7,
        TypeS64 = 8,
        TypeSTR = 9,
        TypeString = TypeSTR,
        TypeARR = 10,
        TypeTIME = 11,
        TypeF32 = 13,
        TypeF64 = 14,
        TypeEncryptedString = 18,
    }
}
