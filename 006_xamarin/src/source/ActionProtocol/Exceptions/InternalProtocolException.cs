using System;

namespace QuavaRel.ActionProtocol.Exceptions
{
    /// <summary>
    /// Unlike most exceptions in this namespace, this one always requires a message.
    /// </summary>
    class InternalProtocolException : Exception
    {
        /// <summary>
        /// Represents internal errors in QuavaRel.ActionProtocol library.
        /// </summary>
        /// <param name="message"></param>
        public InternalProtocolException(string message) : base(message)
        {
        }
    }
}
