namespace QuavaRel.ActionProtocol.Protocol
{
    internal static class ProtocolConstants
    {
        /// <summary>
        /// Message ids run from 0 to this value and wrap.
        /// </summary>
        public static int MaxMessagePacketId = 32767;
    }
}
