/*
 * Decodes the body of an alarm variable after the caller has read its ID and name: fixed fields
 * are read and discarded, then a length-prefixed value array and a 64-bit timestamp are kept.
 * Encoding throws.
 */
using QuavaRel.ActionProtocol.Controller.WP4000ValueObjects;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects
{
    class VariableObjectAlarm : IVariableObject, IByteSupplier
    {
        public VariableObjectAlarm()
        {
           

        }


        public long TimeStamp { get; private set; }

        public int ObjectType { get; private set; }

        public int ObjectID { get; private set; }

        public string ObejctName { get; private set; }

        public byte[] Value { get; private set; }

        public void UnmarshalMessage( ByteBuffer buffer, int objectId, string objectName )
        {
            this.ObjectID = objectId;
            this.ObejctName = objectName;
            // Two bytes, a 32-bit word and three bytes, 9 bytes in all, are consumed only to reach
            // the value length.
            buffer.ReadByte();
            buffer.ReadByte();
            buffer.ReadUInt32BigEndian();
            buffer.ReadByte();
            buffer.ReadByte();
            buffer.ReadByte();
            int vlen = buffer.ReadUInt16BigEndian();
            Value = buffer.ReadBytes( vlen );

            this.TimeStamp = buffer.ReadInt64BigEndian();
        }

        public void GetBytes( ByteBuffer b )
        {
            throw new ActionNotSupportedException();
        }


    }
}
