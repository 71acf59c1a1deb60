/*
 * Numeric error codes; None is 0, the enum's default value, and codes 1 to 14 each name one error
 * condition.
 */
namespace QuavaRel.ActionProtocol.Protocol
{
    public enum NackCode
    {
        None = 0,
        WrongFormatError = 1,
        UnknownError = 2,
        NoBytesError = 3,
        BytecountError = 4,
        PacketLengthError = 5,
        NoMessagesError = 6,
        InternalImplementationError = 7,
        NotSupportedNameError = 8,
        UnknownArgumentorMessageType = 9,
        MemoryAllocationError = 10,
        CommandError = 11,
        Loginfailed = 12,
        NotloggedIn = 13,
        DataStatusObsolete = 14,
    }
}
