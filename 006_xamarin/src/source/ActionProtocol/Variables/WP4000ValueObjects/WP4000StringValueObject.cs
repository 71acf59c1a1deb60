/*
 * Converts between .NET strings and zero-terminated UTF-8 text for TypeString, and rejects
 * encrypted strings when decoding.
 */
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class WP4000StringValueObject : IVariableObjectValueGeneric<string>, IVariableObjectValue
    {
        public WP4000StringValueObject(WP4000Type wp4000Type)
        {
            TypeOfValue = wp4000Type;
            DotNetRepresentationType = DotNetType.String;            
        }
        public string Value { get; private set;}

        public byte[] GetBytes(string userValue)
        {
            //UTF-8 to WP4000 string encoding
            List<byte> converted = new List<byte>(Encoding.UTF8.GetBytes(userValue));
            // One zero byte is appended as the terminator, so "ab" becomes three bytes. A null
            // userValue throws from Encoding before this point.
            converted.Add(byte.MinValue);
            return converted.ToArray();
        }

        public void Unmarshal(byte[] bytes)
        {
            string result = Encoding.UTF8.GetString(bytes);
            // Text after the first '\0' is dropped, so padding after the terminator is ignored;
            // without a terminator the whole array is used.
            var index = result.IndexOf('\0');
            if (index != -1)
                result = result.Substring(0, index);

            // Encrypted strings are rejected after decoding, so Value is only ever assigned for
            // other types.
            if (TypeOfValue == WP4000Type.TypeEncryptedString)
                throw new UnsupportedException();

            Value = TypeOfValue == WP4000Type.TypeEncryptedString ? string.Empty : result;
        }

        public DotNetType DotNetRepresentationType { get; private set; }

        public string StringRepresentation
        {
            // Value stays null until Unmarshal succeeds, so reading this earlier throws
            // NullReferenceException.
            get { return Value.ToString(CultureInfo.InvariantCulture); }
        }

        public WP4000Type TypeOfValue { get; private set; }
    }
}
