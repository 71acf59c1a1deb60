/*
 * Holds fixed error texts, each ending in a newline, for a bad variable name format, an
 * unsupported or missing variable, a corrupt value and an invalid request.
 */
namespace QuavaRel.ActionProtocol.Helpers
{
    internal class MessageStrings
    {
        public static readonly string VardbVarnameFormat = "Wrong variable name format\n";

        public static readonly string VardbNoApiForName = "The variable type is not supported\n";

        public static readonly string VardbNoDataForName = "The variable does not exist\n";

        public static readonly string VardbDataTooLong = "The variable value is corrupt\n";

        public static readonly string VardbMsgdataFormat = "Invalid request format\n";
    }
}
