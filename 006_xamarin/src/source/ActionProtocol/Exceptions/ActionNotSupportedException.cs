/*
 * Exception type with no message, raised for an action that is not supported.
 */
using System;

namespace QuavaRel.ActionProtocol.Exceptions
{
    class ActionNotSupportedException : Exception
    {
        public ActionNotSupportedException()
            : base()
        { }
    }
}
