namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects
{
    /// <summary>
    /// Object type code that follows the name of a variable object (VariableObjectType1 writes 1).
    /// </summary>
    enum VariableObjectTypes
    {
        SignalDigitalValueType = 1,
        SignalArrayValueType = 2,
        SummationType = 3,
    }
}
