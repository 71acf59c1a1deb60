using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.Interfaces
{
    /// <summary>
    /// This interface will fill output ByteBuffer with bytes of an object
    /// </summary>
    internal interface IByteSupplier
    {
        /// <summary>
        /// Fill output ByteBuffer with bytes of an object
        /// </summary>
        /// <param name="buffer">output byte buffer</param>
        void GetBytes(ByteBuffer buffer);
    }
}
