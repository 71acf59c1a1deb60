/*
 * Models one line of the menu panel and keeps its display text in step with a raw controller
 * value. Unmarshal fills a variable line from an IValueReader in a fixed field order,
 * UnmarshalCategory fills a category or link line, and UpdateData resets the line for a new
 * position. Assigning RawValue, directly or through SetValue, reapplies the geocoord switch and
 * the stored modifiers and refreshes Value. MenuLineClick sends a link activation or marks the
 * line as being edited, and MenuLineUpdateClick parses the user's text into the raw value and
 * sends it, reporting parse failures through the DataModel.
 */
using System;
using QuavaRel.MenuProtocol.Exceptions;
using QuavaRel.MenuProtocol.SAL;
using QuavaRel.MenuProtocol.BL.Protocol;
using QuavaRel.MenuProtocol.EventArgs;
namespace QuavaRel.MenuProtocol.BL.Model
{
    /// <summary>
    /// Data class represents a line in Menu Panel
    /// </summary>
    public class MenuLineData
    {
        #region Private Fieilds
        private readonly MenuProtocol.BL.Protocol.IMessageSender _messageSender;
        private MenuProtocol.BL.Protocol.IValue _rawValue;
        private MenuProtocol.BL.Protocol.MenuLineType _packtype;
        /// <summary>
        /// Read only when protocolVersion is above 1; stays 0 otherwise.
        /// </summary>
        private byte _fieldType;
        private MenuProtocol.BL.Protocol.ModifierType _modifierType;
        /// <summary>
        /// Starts at 1 and is overwritten by the modifier value that Unmarshal reads.
        /// </summary>
        private int _modifierValue = 1;
        private sbyte _precision;
        private MenuProtocol.BL.Protocol.ControllerValueType _varType;

        /// <summary>
        /// Set by MenuLineClick when a writable, non-link line is clicked.
        /// </summary>
        protected bool IsInEdit;
        /// <summary>
        /// Receives parse failure messages from MenuLineUpdateClick.
        /// </summary>
        private readonly DataModel _model;
        #endregion

        /// <summary>
        /// A new line is an empty, read-only placeholder with IsNull true until Unmarshal or
        /// UnmarshalCategory fills it.
        /// </summary>
        internal MenuLineData(MenuProtocol.BL.Protocol.IMessageSender messageSender, DataModel model, int id, BL.Protocol.MenuLineType packtype)
        {
            _model = model;
            _messageSender = messageSender;
            Id = id;
            _packtype = packtype;
            ReadOnly = true;
            Text = string.Empty;
            Unit = string.Empty;
            Value = string.Empty;
            IsNull = true;
        }
        #region Public Properties
        /// <summary>
        /// Line position (GetLine(Id))
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Shows if line is not editable
        /// </summary>
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// Variable ID
        /// </summary>
        public int VarId { get; set; }

        /// <summary>
        /// Shows is line is link
        /// </summary>
        public bool IsLink { get; private set; }

        /// <summary>
        /// Shows if line is category
        /// </summary>
        public bool IsCategory { get; private set; }

        /// <summary>
        /// Description of the variable
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Unit of the Variable
        /// </summary>
        public string Unit { get; private set; }

        /// <summary>
        /// String value of the variable
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// The type read by Unmarshal, switched to Geocoord by the sAngle workaround.
        /// </summary>
        public ControllerValueType ValueType
        {
            get { return _varType; }
        }

        /// <summary>
        /// Indicate that shown value is not from Contoller (For Example 'No variable')
        /// </summary>
        public bool IsNull { get; set; }
        #endregion

        /// <summary>
        /// The setter runs UpdateStringValue, which applies the geocoord switch and the modifiers
        /// and already sets Value, so assigning null throws NullReferenceException there.
        /// </summary>
        internal IValue RawValue
        {
            get { return _rawValue; }
            set
            {
                _rawValue = value;
                UpdateStringValue();
                Value = _rawValue.StringValue;
            }
        }

        /// <summary>
        /// Reuses the line for position id: flags and strings are reset and IsNull becomes false,
        /// unlike the constructor, while VarId, the value type, the modifiers and the raw value are
        /// kept.
        /// </summary>
        internal void UpdateData(int id, BL.Protocol.MenuLineType packtype)
        {
            Id = id;
            _packtype = packtype;
            ReadOnly = true;
            IsLink = false;
            IsCategory = false;
            IsNull = false;

            Text = string.Empty;
            Unit = string.Empty;
            Value = string.Empty;
        }

        /// <summary>
        /// The link check comes first, so a link line sends an activation for Id, cut to ushort,
        /// with argument 1 even when it is writable; a read-only non-link line does nothing.
        /// </summary>
        internal void MenuLineClick()
        {
            if (IsLink)
            {
                _messageSender.SendLinkOrButtonActivted((ushort)Id, 1);
            }
            else if (!ReadOnly)
            {
                IsInEdit = true;
            }
        }

        /// <summary>
        /// Does nothing while no raw value exists. SetStringForSending changes the raw value before
        /// SendVariable sends it under VarId cast to short; a ParsingUpdateValueException is caught
        /// and passed to the model, while other exceptions propagate.
        /// </summary>
        internal void MenuLineUpdateClick(UpdateValueEventArgs eventArgs)
        {
            if (_rawValue != null)
            {
                try
                {
                    // SetStringForSending() could throw ParsingUpdateValueException
                    _rawValue.SetStringForSending(eventArgs.StringValue);
                    _messageSender.SendVariable((short)VarId, RawValue);
                }
                catch (ParsingUpdateValueException e)
                {
                    _model.UpdateWithValueParsingExceptionMessage(e.Message);
                }
            }
        }

        /// <summary>
        /// When the type is sAngle and the unit equals GEOCOORD_UNIT, the value and the line become
        /// Geocoord and the unit is cleared, so the check does not match again on later calls. The
        /// stored modifier type, value and precision are then applied.
        /// </summary>
        private void UpdateStringValue()
        {
            // Workaround to visualize sAngle as geocoord
            if (_varType == MenuProtocol.BL.Protocol.ControllerValueType.Sangle && 
                Unit.Length > 0 && Unit.Equals(MenuProtocol.BL.Protocol.ProtocolConstant.GEOCOORD_UNIT))
            {
                _rawValue.TypeOfControllerValue = MenuProtocol.BL.Protocol.ControllerValueType.Geocoord;
                _varType = MenuProtocol.BL.Protocol.ControllerValueType.Geocoord;
                Unit = String.Empty;
            }
                // END Workaround
            _rawValue.ApplyModifiers(_modifierType, _modifierValue, _precision);
            Value = _rawValue.StringValue;
        }

        /// <summary>
        /// Compares the new value's string with the current one before assigning, then assigns in
        /// either case so the modifiers are applied; returns true only when the strings differed.
        /// Both the argument and the current RawValue must be non-null.
        /// </summary>
        internal bool SetValue(MenuProtocol.BL.Protocol.IValue val)
        {
            if (val.StringValue == RawValue.StringValue)
            {
                RawValue = val;
                return false;
            }
            RawValue = val;
            return true;
        }

        /// <summary>
        /// Changes only the shown text; the next RawValue assignment overwrites it.
        /// </summary>
        public void SetVisibleData(string value)
        {
            Value = value;
        }

        /// <summary>
        /// IsLink is true only for the Link pack type, ReadOnly is left as it was, and Value is set
        /// to null rather than empty.
        /// </summary>
        internal void UnmarshalCategory(IValueReader reader, int protocolVersion)
        {
            IsNull = false;
            IsCategory = true;
            IsLink = _packtype == MenuProtocol.BL.Protocol.MenuLineType.Link;
            Text = reader.ReadString();
            Value = null;
        }

        internal void Unmarshal(IValueReader reader, int protocolVersion)
        {
            IsNull = false;
            IsCategory = false;
            // Read-only for VarRo and LinkVarRo; the link flag below covers LinkVarRo and
            // LinkVarRw.
            ReadOnly = _packtype == MenuProtocol.BL.Protocol.MenuLineType.VarRo ||
                    _packtype == MenuProtocol.BL.Protocol.MenuLineType.LinkVarRo;
            IsLink = _packtype == MenuProtocol.BL.Protocol.MenuLineType.LinkVarRo ||
                     _packtype == MenuProtocol.BL.Protocol.MenuLineType.LinkVarRw;
            // Fields are read in stream order: text, variable id, the field type byte when
            // protocolVersion is above 1, value type, value, unit, then modifier type, modifier
            // value and precision. With version 1 the value type byte follows the variable id
            // directly.
            Text = reader.ReadString();
            VarId = reader.ReadSInt16();
            if (protocolVersion > 1) _fieldType = (byte)reader.ReadUInt8();
            _varType = (MenuProtocol.BL.Protocol.ControllerValueType)reader.ReadUInt8();

            // A fresh Value replaces any earlier raw value on each call.
            _rawValue = new MenuProtocol.BL.Protocol.Value();
            _rawValue.ReadValue(reader, _varType);

            // The unit must be read before the sAngle check, which depends on it.
            Unit = reader.ReadString();

            // Workaround to visualize sAngle as geocoord
            if (_varType == MenuProtocol.BL.Protocol.ControllerValueType.Sangle && 
                Unit.Length > 0 && Unit.Equals(MenuProtocol.BL.Protocol.ProtocolConstant.GEOCOORD_UNIT))
            {
                _rawValue.TypeOfControllerValue = MenuProtocol.BL.Protocol.ControllerValueType.Geocoord;
                _varType = MenuProtocol.BL.Protocol.ControllerValueType.Geocoord;
                Unit = String.Empty;
            }
            // END Workaround

            _modifierType = (MenuProtocol.BL.Protocol.ModifierType)reader.ReadUInt8();
            _modifierValue = reader.ReadSInt32();
            _precision = (sbyte)reader.ReadSInt8();

            // Modifiers are applied only once all fields are read, producing the displayed Value.
            _rawValue.ApplyModifiers(_modifierType, _modifierValue, _precision);
            Value = _rawValue.StringValue;
        }
    }
}
