/*
 * Shared message texts for a lost connection and an unexpected controller response.
 */
using System;

namespace QuavaRel.ActionProtocol.Exceptions
{
    public static class ExceptionStrings
    {
        public static String ConnectionWasLost = "Connection was lost";
        public static String UnexpectedControllerResponse = "Unexepcted controller response";
    }
}
