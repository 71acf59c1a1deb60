/*
 * Signals a value parsing failure; the value objects here rethrow it as WP4000TypeException.
 */
using System;

namespace QuavaRel.ActionProtocol.Exceptions
{
    class ParsingValuesException : Exception
    {
        public ParsingValuesException()
            : base()
        {
        }

        public ParsingValuesException(string ex)
            : base(ex)
        {
        }
    }
}
