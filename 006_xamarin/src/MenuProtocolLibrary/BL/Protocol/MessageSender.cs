/*
 * Builds outgoing protocol messages on the writer supplied through SetWriter. Each send writes a
 * one-byte message code, then its fields in a fixed order, then flushes, so each call emits one
 * whole message. SetWriter must run before any send, because the writer is only assigned there.
 * The model is used only to report values that fail validation.
 */
using System;
namespace QuavaRel.MenuProtocol.BL.Protocol
{
    using SAL;
    using Model;

    using Exceptions;


    internal class MessageSender : ProtocolConstant, IMessageSender
    {
        public IValueWriter _writer;
        public DataModel _model;

        public
            MessageSender(DataModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Accepts only a two-character code such as "en"; the literal code 12 and zero-valued
        /// fields are written ahead of it.
        /// </summary>
        public void SendLanguageRequest(string language)
        {
            if (language.Length != 2)
                throw new ArgumentException("Language name text length must be 2");

            _writer.WriteUInt8(12);
            _writer.WriteUInt32(0);
            _writer.WriteUInt32(0);
            _writer.WriteUInt8(0);
            _writer.WriteUInt32(0);
            _writer.WriteString(language);

            _writer.Flush();
        }

        #region IMessageSender implementation

        public void SetWriter(IValueWriter writer)
        {
            _writer = writer;
        }

        public void SendLinkOrButtonActivted(ushort id, int type)
        {
            _writer.WriteUInt8(ProtocolConstants.ProtLinkButtonAcivated);
            _writer.WriteUInt16(id);
            _writer.WriteUInt8(type);

            

            _writer.Flush();
        }

        /// <summary>
        /// Validation runs before anything is written, so a rejected value leaves no partial
        /// message and its error text goes to the model instead.
        /// </summary>
        public void SendVariable(short id, IValue value)
        {
            try
            {
                value.CheckValue();
            }
            catch (ParsingUpdateValueException e)
            {
                _model.UpdateWithValueParsingExceptionMessage(e.Message);
                return;
            }

            _writer.WriteUInt8(ProtocolConstants.ProtClientUpdate);
            _writer.WriteSInt16(id);

            value.SendValue(_writer);

            _writer.Flush();
        }

        public void SendLoginInfo(byte accessLevel, string user, string passWord, byte activeLevel)
        {
            // The field order differs from the parameter order: user, access level, active level,
            // then password.
            _writer.WriteUInt8(ProtocolConstants.ProtLogin);
            _writer.WriteString(user);
            _writer.WriteUInt8(accessLevel);
            _writer.WriteUInt8(activeLevel);
            _writer.WriteString(passWord);

            _writer.Flush();
        }

        public void SendHostInfo()
        {
            _writer.WriteUInt8(ProtocolConstants.ProtHostInfo);
            _writer.WriteSInt32(SupportedProtVersion);
            _writer.Flush();
        }

        /// <summary>
        /// Logout reuses the link/button message, with LogOutCode as the id and MenuLink as the
        /// type. Here the id is written as signed 16-bit, while SendLinkOrButtonActivted writes it
        /// unsigned.
        /// </summary>
        public void LogOut()
        {
            _writer.WriteUInt8(ProtocolConstants.ProtLinkButtonAcivated);
            _writer.WriteSInt16((short)ProtocolConstants.LogOutCode);
            _writer.WriteUInt8(ProtocolConstants.MenuLink);
            _writer.Flush();
        }
        #endregion
    }
}
