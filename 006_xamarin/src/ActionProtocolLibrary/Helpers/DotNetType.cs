/*
 * Names the .NET primitive types a value can be represented as.
 */
namespace QuavaRel.ActionProtocol.Helpers
{
    public enum DotNetType
    {
        String,
        Long,
        ULong,
        Byte,
        Int,
        Short,
        Double,
        Float,
    }
}
