/*
 * Maps protocol versions to the codes 52, 54 and 56.
 */
namespace QuavaRel.ActionProtocol.Protocol
{
    public enum ProtocolVersion
    {
        ProtocolVersion1 = 52,
        ProtocolVersion1_1 = 54,
        ProtocolVersion1_2 = 56,
    }
}
