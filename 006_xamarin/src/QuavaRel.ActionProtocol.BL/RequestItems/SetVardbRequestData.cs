/*
 * Holds the target namespace and variable object for a set-data request, each required to be
 * non-null. SetVardbSpecificRequestResolver puts both into a single set-data packet.
 */
using System;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects;

namespace QuavaRel.ActionProtocol.BL.RequestItems
{
    internal class SetVardbRequestData : ISpecificRequestData
    {
        public SetVardbRequestData(String namespace1, VariableObjectType1 variableObjectType1)
        {
            if (namespace1 == null)
                throw new NullReferenceException();
            Namespace = namespace1;
            if (variableObjectType1 == null)
                throw new NullReferenceException();
            VariableObject = variableObjectType1;
        }

        public String Namespace { get; private set; }
        public VariableObjectType1 VariableObject { get; private set; }
    }
}
