/*
 * Exception with no message, marking a request as wrong.
 */
using System;

namespace QuavaRel.ActionProtocol.Exceptions
{
    class WrongRequest : Exception
    {
        public WrongRequest()
            : base()
        {
        }
    }
}
