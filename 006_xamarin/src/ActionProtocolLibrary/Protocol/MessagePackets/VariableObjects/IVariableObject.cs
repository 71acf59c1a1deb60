/*
 * Defines variable object kind codes, with Struct at 15, and the contract for an object filled
 * from a ByteBuffer with its id and name that also writes its bytes and serves as a result.
 */
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects
{
    enum VariableObjectType
    {
        VariableObjectTypeIllegal = 0,
        VariableObjectTypeFormat = 1,
        VariableObjectTypeRaw = 2,
        VariableObjectTypeString = 3,
        VariableObjectTypeStruct = 15,
    }

    internal interface IVariableObject : IByteSupplier, BL.ResultItems.IResult
    {
        void UnmarshalMessage(ByteBuffer buffer, int objectId, string objectName);
        int ObjectType { get; }
        int ObjectID { get; }
        string ObejctName { get; }
    }
}
