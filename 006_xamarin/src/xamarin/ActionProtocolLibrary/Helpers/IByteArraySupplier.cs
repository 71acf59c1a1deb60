namespace QuavaRel.ActionProtocol.Interfaces
{
    /// <summary>
    /// This interface will return an array with bites of an object
    /// </summary>
    internal interface IByteArraySupplier
    {
        /// <summary>
        /// Method returns array with bites of an object
        /// </summary>
        /// <returns>array with object's bites</returns>
        byte[] GetByteArray();
    }
}
