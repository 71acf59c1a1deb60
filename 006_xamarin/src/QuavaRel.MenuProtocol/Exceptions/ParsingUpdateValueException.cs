namespace QuavaRel.MenuProtocol.Exceptions
{
    using System;

    /// <summary>
    /// exception, that throws when controller parse answers
    /// </summary>
    internal class ParsingUpdateValueException : Exception
    {
        /// <summary>
        /// init
        /// </summary>
        /// <param name="message">message</param>
        public ParsingUpdateValueException(string message) : base(message)
        {
        }
    }
}
