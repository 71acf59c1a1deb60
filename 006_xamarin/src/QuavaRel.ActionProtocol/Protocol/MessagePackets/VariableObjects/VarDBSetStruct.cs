/*
 * Holds the outcome of setting one variable: its name, a success flag, the numeric code and a
 * readable message. All four are set once in the constructor and exposed as an IResult.
 */
using QuavaRel.ActionProtocol.BL.ResultItems;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects
{
    class VarDBSetStruct : IResult
    {
        /// <summary>
        /// Nothing here ties the flag to the code; ClientSetDataResponsePacket derives both from
        /// one status value.
        /// </summary>
        public VarDBSetStruct( string varDbName, bool operationSuccess, int errorCode, string errorMessage )
        {
            this.VarDBName = varDbName;
            this.OperationSuccess = operationSuccess;
            this.ErrorCode = errorCode;
            this.ErrorMessage = errorMessage;
        }

        public string VarDBName { get; private set; }
        public bool OperationSuccess { get; private set; }
        public int ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }

        public override string ToString()
        {
            return string.Format( "VarDBName: {0}, OperationSuccess: {1}, ErrorCode: {2}, ErrorMessage: {3}", VarDBName, OperationSuccess, ErrorCode, ErrorMessage );
        }
    }
}
