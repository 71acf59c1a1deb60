using System;

namespace QuavaRel.ActionProtocol.Exceptions
{
    /// <summary>
    /// Also thrown when a value's byte length does not match its type.
    /// </summary>
    class WP4000TypeException:Exception
    {
        //Exception that is thrown when value of type or type itself is incorrect
        public WP4000TypeException():base()
        { }
        
    }
}
