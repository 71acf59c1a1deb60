/*
 * Writes raw bytes and switches a timeout on or off.
 */
namespace QuavaRel.ActionProtocol.BL.Interfaces
{
    internal interface IByteWriter
    {
        void WriteBytes(byte[] bytes);
        void SetTimeoutEnabled(bool enabled);
    }
}
