/*
 * Type codes of the kind IValue.ReadValue receives. The numbering skips 0x0F, so Date is 0x0E and
 * Sangle is 0x10, and casting 15 to this enum yields a value with no name.
 */
using System;
namespace QuavaRel.MenuProtocol.BL.Protocol
{
	public enum ControllerValueType : int
	{
		UInt8 = 0x00,
		UInt16 = 0x01,
		UInt32 = 0x02,
		UInt64 = 0x03,
		SInt8 = 0x04,
		SInt16 = 0x05,
		SInt32 = 0x06,
		SInt64 = 0x07,
		Float32 = 0x08,
		Double64 = 0x09,
		Unichar = 0x0A,
		Unistring = 0x0B,
		Asciichar = 0x0C,
		Asciistring = 0x0D,
		Date = 0x0E,
		Sangle = 0x10,
		Geocoord = 0x11,
		None = 0x12,
		Coordinate = 0x13,
		ModRepVersion = 0x14,
		Bandwidth = 0x15,
		Loadlevel = 0x16,
		Sequence = 0x17,
		RxLevel = 0x18,
		Percent100 = 0x19,
	}
}
