using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.Interfaces
{
    /// <summary>
    /// This interface defines a method to set values from input ByteBuffer to an object
    /// </summary>
    internal interface ICanUnmarshalByteBuffer
    {
        /// <summary>
        /// Set values from ByteBuffer to an object
        /// </summary>
        /// <param name="byteBuffer">input ByteBuffer</param>
        void UnmarshalByteBuffer(ByteBuffer byteBuffer);
    }
}
