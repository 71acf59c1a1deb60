namespace QuavaRel.MenuProtocol.Exceptions
{
    using System;

    /// <summary>
    /// exception, that throws when controller parse answers
    /// </summary>
    internal class ControllerValueException : Exception
    {
        /// <summary>
        /// init
        /// </summary>
        /// <param name="message">message</param>
        public ControllerValueException(string message) : base(message)
        {
        }
    }
}
