/*
 * Turns a negative status code from a set-data response into a short English text; every other
 * value, including zero, positive codes and the unlisted -164, yields Unknown.
 */
namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.MessagePacketHelpers
{
    class ClientSetDataResponseErrorMessage
    {
        /// <summary>
        /// A stateless switch on the raw code; ClientSetDataResponsePacket calls it only for
        /// nonzero codes and supplies OK itself for zero.
        /// </summary>
        public static string GetErrorMessage( int errorCode )
        {
            // Returned unchanged when no case below matches.
            string errorText = "Unknown";

            switch ( errorCode )
            {
                // Codes run downward from -160 to -181 with one gap at -164; e.g. -173 gives Value
                // outside limits and -190 gives Unknown. Each case only sets the text and breaks,
                // so every code maps to exactly one string.
                case -160:
                    errorText = "Bad Variable ID";
                    break;
                case -161:
                    errorText = "Variable exists";
                    break;
                case -162:
                    errorText = "No Semaphore";
                    break;
                case -163:
                    errorText = "Wrong Length";
                    break;
                case -165:
                    errorText = "Wrong Update";
                    break;
                case -166:
                    errorText = "Wrong Type";
                    break;
                case -167:
                    errorText = "Variable not found";
                    break;
                case -168:
                    errorText = "Not ready";
                    break;
                case -169:
                    errorText = "Not implementer yet";
                    break;
                case -170:
                    errorText = "No Variable Name";
                    break;
                case -171:
                    errorText = "Variable locked";
                    break;
                case -172:
                    errorText = "Null Pointer Exception";
                    break;
                case -173:
                    errorText = "Value outside limits";
                    break;
                case -174:
                    errorText = "Menu update is not allowed";
                    break;
                case -175:
                    errorText = "Wrong limits";
                    break;
                case -176:
                    errorText = "Wrong restore";
                    break;
                case -177:
                    errorText = "Bad Variable";
                    break;
                case -178:
                    errorText = "Illegal Update";
                    break;
                case -179:
                    errorText = "Bad Backup File";
                    break;
                case -180:
                    errorText = "Wrong Scale Value";
                    break;
                case -181:
                    errorText = "Read/Write access is not granted";
                    break;

            }

            // Never null: either the default or one of the listed texts.
            return errorText;
        }
    }
}
