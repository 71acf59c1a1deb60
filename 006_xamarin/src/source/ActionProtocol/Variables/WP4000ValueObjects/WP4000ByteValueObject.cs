/*
 * Holds one unsigned byte for TypeU8. Unmarshal takes it from the controller's bytes, and GetBytes
 * turns a user byte back into its one-byte wire form.
 */
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using System;
using System.Globalization;

namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class WP4000ByteValueObject : IVariableObjectValueGeneric<byte>, IVariableObjectValue
    {
        public WP4000ByteValueObject(WP4000Type wp4000Type)
        {
            TypeOfValue = wp4000Type;
            DotNetRepresentationType = DotNetType.Byte;
        }
        public byte Value { get; private set; }

        /// <summary>
        /// Only TypeU8 encodes; any other type given to the constructor throws WP4000TypeException
        /// here.
        /// </summary>
        public byte[] GetBytes(byte userValue)
        {
            switch (TypeOfValue)
            {
                case WP4000Type.TypeU8:
                    return new byte[] { userValue };
                default:
                    throw new WP4000TypeException();
            }
        }

        public void Unmarshal(byte[] bytes)
        {
            // Reads just the first byte, so extra bytes are ignored and an empty array throws
            // IndexOutOfRangeException.
            this.Value = bytes[0];
        }

        public DotNetType DotNetRepresentationType { get; private set; }

        public string StringRepresentation
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
        }

        public WP4000Type TypeOfValue { get; private set; }
    }
}
