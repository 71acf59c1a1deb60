/*
 * An empty class that declares no fields, properties or methods.
 */
namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects
{
    class AlarmDataHolder
    {

    }
}
