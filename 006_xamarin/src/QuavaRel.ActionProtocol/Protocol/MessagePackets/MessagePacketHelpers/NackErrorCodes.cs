/*
 * Named integer codes for a request status and for error reasons, held as static readonly ints.
 */
namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.MessagePacketHelpers
{
    class NackErrorCodes
    {
        /// <summary>
        /// The status group and the error group both use 0, 1 and 2, so a value means something
        /// only alongside the field it came from.
        /// </summary>
        public static readonly int  RequestStatusIllegal         = 0;
        public static readonly int  RequestStatusAcknowledged    = 1;
        public static readonly int  RequestStatusNotAcknowledged = 2;
        public static readonly int ErrorNone                = 0;
        public static readonly int ErrorFormat              = 1;
        public static readonly int ErrorUnknown             = 2;
        public static readonly int ErrorNoBytes             = 3;
        public static readonly int ErrorBytecount           = 4;
        public static readonly int ErrorPcktlen             = 5;
        public static readonly int ErrorNoMessages          = 6;
        public static readonly int ErrorInternal            = 7;
        public static readonly int ErrorVarname             = 8;
        public static readonly int ErrorUnhandled           = 9;
        public static readonly int ErrorMemory              = 10;
        public static readonly int ErrorCommand             = 11;
        /// <summary>
        /// ErrorMax shares 11 with ErrorCommand; ErrorDataObsolete is 14, above ErrorMax, and 12
        /// and 13 have no name.
        /// </summary>
        public static readonly int ErrorMax                 = 11;
        public static readonly int ErrorDataObsolete        = 14;
    }
}
