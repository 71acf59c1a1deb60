/*
 * Reads the prefix shared by all variable objects (a 16-bit ID, a UTF string name and a one-byte
 * type), picks the class for that type and lets it read the rest. Both signal types share one
 * class; any other type throws ParsingValuesException.
 */
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects
{
    class VariableObjectFactory
    {
        public static IVariableObject UnmarshalVariableObject( ByteBuffer buffer )
        {
            IVariableObject ivo;

            int objid = buffer.ReadUInt16BigEndian();
            string objName = buffer.ReadStringUTF();
            int objType = buffer.ReadByte();

            switch ( objType )
            {
                case ( int )VariableObjectTypes.SignalDigitalValueType:
                case ( int )VariableObjectTypes.SignalArrayValueType:
                    ivo = new VariableObjectType1();
                    break;
                case ( int )VariableObjectTypes.SummationType:
                    ivo = new VariableObjectSummation();
                    break;
                default:
                    throw new ParsingValuesException();
            }

            // The ID and name are already consumed, so they are passed in.
            ivo.UnmarshalMessage( buffer, objid, objName );
            return ivo;
        }
    }

}
