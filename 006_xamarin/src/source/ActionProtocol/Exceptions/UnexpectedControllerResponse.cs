/*
 * Exception with no message for an unexpected reply from the controller.
 */
using System;

namespace QuavaRel.ActionProtocol.Exceptions
{
    class UnexpectedControllerResponse:Exception
    {
        public UnexpectedControllerResponse() : base()
        {
            
        }
    }
}
