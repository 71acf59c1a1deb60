/*
 * Decodes a set-data response: a namespace string, a one-byte count, then that many pairs of
 * variable name and 32-bit status. Each pair is stored as a VarDBSetStruct that counts as
 * successful only for status zero. The body writer and body length are empty, so encoding yields
 * just the six-byte header.
 */
using System.Collections.Generic;

using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.MessagePacketHelpers;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects
{
    class ClientSetDataResponsePacket : MessagePacket
    {
        public List<VarDBSetStruct> OperationState = new List<VarDBSetStruct>();

        public ClientSetDataResponsePacket( int id ) : base( id, MessagePacketType.SetDataResponse )
        {
        }

        public string Namespace { get; private set; }
        public int ObjectCount { get; private set; }

        public override void UnmarshalSpecificMessage( ByteBuffer buffer )
        {
            this.Namespace = buffer.ReadStringUTF();
            // One byte, so a packet reports at most 255 results.
            this.ObjectCount = buffer.ReadByte();

            for ( int i = 0; i < ObjectCount; i++ )
            {
                string vdn = buffer.ReadStringUTF();
                // A signed read, so negative error codes keep their sign after the cast to int.
                long ack = buffer.ReadInt32BigEndian();
                this.OperationState.Add( this.CreateStruct( ( int )ack, vdn ) );
            }
        }

        public VarDBSetStruct CreateStruct( int ack, string name )
        {
            // Zero gives success with OK; e.g. -167 gives failure with Variable not found from
            // ClientSetDataResponseErrorMessage.
            return new VarDBSetStruct( name, ack == 0, ack,
                ack == 0 ? "OK" : ClientSetDataResponseErrorMessage.GetErrorMessage( ack ) );
        }

        protected override void GetSpecificMessageBytes( ByteBuffer buffer )
        {
        }

        protected override int GetMessageDataLength()
        {
            return 0;
        }

        public ClientSetDataResponsePacket( int id, MessagePacketType type, string ns, int objectCount )
            : base( id, type )
        {
            this.Namespace = ns;
            this.ObjectCount = objectCount;
        }

        public override string ToString()
        {
            return string.Format( "{0}, OpState: {1}, Namespace: {2}, ObjectCount: {3}", base.ToString(), OperationState, Namespace, ObjectCount );
        }
    }
}
