/*
 * Raised by WP4000TypeSystem for unknown type codes and for encrypted strings.
 */
using System;

namespace QuavaRel.ActionProtocol.Exceptions
{
    class UnsupportedException:Exception
    {
        public UnsupportedException( ):base()
        { }
        
    }
}
