/*
 * Exception type whose only constructor takes no arguments, so it carries no message.
 */
using System;

namespace QuavaRel.MenuProtocol.Exceptions
{
    public class PanelIdException : Exception
    {
        public PanelIdException()
        {
        }
    }
}
