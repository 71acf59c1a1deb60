namespace QuavaRel.ActionProtocol.Interfaces
{
    /// <summary>
    /// This interface defines a method to set values from input array of bytes to an object
    /// </summary>
    internal interface ICanUnmarshalByteArray
    {
        /// <summary>
        /// Set values from array of bytes to the object
        /// </summary>
        /// <param name="array">array with values</param>
        void UnmarshalByteArray(byte[] array);
    }
}
