/*
 * A typed protocol value. ReadValue decodes it from an IValueReader according to a
 * ControllerValueType, SendValue encodes it to an IValueWriter, and ApplyModifiers takes a
 * ModifierType, a scale and a precision.
 */
using QuavaRel.MenuProtocol.SAL;

namespace QuavaRel.MenuProtocol.BL.Protocol
{
	internal interface IValue
	{
		string StringValue { get; }
		ControllerValueType TypeOfControllerValue { get; set; }

		void SetStringForSending(string newString);
		void ApplyModifiers(ModifierType type, int scale, sbyte precision);
		void ReadValue(IValueReader connectionManager, ControllerValueType typeOfControllerValue);
		void SendValue(IValueWriter writer);
		void CheckValue();
	}
}
