/*
 * Sends new values for variables in a namespace: a UTF namespace string, one count byte, then each
 * VariableObjectType1 in list order. Parsing uses VariableObjectFactory and casts each result to
 * VariableObjectType1, so any other object type throws InvalidCastException. The two-argument
 * constructor builds a single-object request with id -1.
 */
using QuavaRel.ActionProtocol.Extensions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects;

using System;
using System.Collections.Generic;


namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{

    internal class ClientSetDataRequestPacket : MessagePacket
    {
        public ClientSetDataRequestPacket(int id) : base(id, MessagePacketType.SetDataRequest) => VariableObjects = new List<VariableObjectType1>();


        public ClientSetDataRequestPacket(string namespace1, VariableObjectType1 variableObject) : base(-1, MessagePacketType.SetDataRequest)
        {
            Namespace = namespace1;
            VariableObjects = new List<VariableObjectType1>();
            VariableObjects.Add(variableObject);
        }

        public string Namespace { get; private set; }

        public List<VariableObjectType1> VariableObjects { get; private set; }

        public override void UnmarshalSpecificMessage(ByteBuffer buffer)
        {
            Namespace = buffer.ReadStringUTF();

            // A single count byte, so 0 to 255 objects are read.
            int count = buffer.ReadByte();

            // Parsed objects are appended to any already in the list.
            for (int i = 0; i < count; i++)
                VariableObjects.Add((VariableObjectType1)VariableObjectFactory.UnmarshalVariableObject(buffer));
        }
        protected override void GetSpecificMessageBytes(ByteBuffer buffer)
        {
            buffer.WriteStringUTF(Namespace);
            // The count is cast to byte, so more than 255 objects wraps it while every object is
            // still written.
            buffer.WriteByte((byte)VariableObjects.Count);
            foreach (VariableObjectType1 t in VariableObjects)
                t.GetBytes(buffer);
        }

        protected override int GetMessageDataLength()
        {
            // Namespace characters plus two single bytes plus each object's Length. For example,
            // "NS" with objects of lengths 5 and 7 gives 2 + 1 + 1 + 12 = 16.
            int returnd = Namespace.Length + 1 + 1;
            foreach (VariableObjectType1 t in VariableObjects)
                returnd += t.Length;

            return returnd;

        }
        /// <summary>
        /// VariableObjects is a List, whose ToString gives the type name rather than the items.
        /// </summary>
        public override string ToString() => string.Format("{0}, Namespace: {1}, VariableObjects: {2}", base.ToString(), Namespace, VariableObjects);
    }


}
