/*
 * Reads a data response: a namespace string, one count byte, then that many variable objects. When
 * the namespace contains "ALARM", each object is parsed as VariableObjectAlarm. Otherwise
 * VariableObjectFactory chooses the type from the buffer. The packet is receive-only:
 * serialization throws and the declared length is 0.
 */
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects;
using System;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{

    internal class ClientGetDataResponsePacket : MessagePacket
    {
        /// <summary>
        /// Nothing here assigns this field, so ToString shows -1.
        /// </summary>
        private long _timestamp = -1;

        public ClientGetDataResponsePacket(int id) : base(id, MessagePacketType.DataResponse) { }

        public string Namespace { get; private set; }
        public int ObjectCount { get; private set; }
        public IVariableObject[] VariableObjects { get; private set; }

        public override void UnmarshalSpecificMessage(ByteBuffer buffer)
        {
            Namespace = buffer.ReadStringUTF();
            // A single count byte allows 0 to 255 objects.
            ObjectCount = buffer.ReadByte();
            VariableObjects = new IVariableObject[ObjectCount];
            for (int i = 0; i < ObjectCount; i++)
            {
                // The test is case-sensitive and uses the same namespace for every iteration, so
                // all objects in one packet take the same branch.
                if (Namespace.Contains("ALARM"))
                {
                    VariableObjects[i] = new VariableObjectAlarm();
                    VariableObjects[i].UnmarshalMessage(buffer, -1, null);
                }
                else
                {
                    VariableObjects[i] = VariableObjectFactory.UnmarshalVariableObject(buffer);
                }
            }
        }

        protected override void GetSpecificMessageBytes(ByteBuffer buffer)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reports no payload size for this receive-only packet.
        /// </summary>
        protected override int GetMessageDataLength()
        {
            return 0;
        }

        public override string ToString() => string.Format("{0}, Timestamp: {1}, Namespace: {2}, ObjectCount: {3}, VariableObjects: {4}", base.ToString(), this._timestamp, this.Namespace, this.ObjectCount, this.VariableObjects.ToStringArray());
    }

}
