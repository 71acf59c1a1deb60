/*
 * Defines an Exception subtype with no extra state, constructible with or without a message.
 */
using System;

namespace QuavaRel.DiagnosticApp.Core.Exceptions
{
    public class ParsingFtpFileException : Exception
    {
        public ParsingFtpFileException()
        {
        }
        public ParsingFtpFileException(string message)
            : base(message)
        {

        }
    }
}
