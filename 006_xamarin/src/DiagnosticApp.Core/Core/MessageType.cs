/*
 * Protocol message codes with an int underlying type; no member has 0x0D, so the numbering jumps
 * from RequestClientInfo to Login.
 */
namespace QuavaRel.MenuProtocol.BL.Protocol
{
	internal enum MessageType
	{
		KeepAlive = 0x00,
		Menu = 0x01,
		ServerUpdateVariable = 0x02,
		ButtonCreate = 0x03,
		Log = 0x04,
		Graf = 0x05,
		LinkOrButtonAcivated = 0x06,
		ClientUpdateVariable = 0x07,
		EditValuesInfo = 0x08,
		ConfirmUpdate = 0x09,
		Status = 0x0A,
		HostInfo = 0x0B,
		RequestClientInfo = 0x0C,
		Login = 0x0E,
		SetLanguage = 0x0F
	}
}
