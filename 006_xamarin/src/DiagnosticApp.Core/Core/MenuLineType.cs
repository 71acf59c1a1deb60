/*
 * Kinds of menu line; Null is 0, so it is the default value of an unset field of this type.
 */
namespace QuavaRel.MenuProtocol.BL.Protocol
{
	internal enum MenuLineType : int
	{
		Null = 0,
		Link = 0x01,
		VarRo = 0x02,
		VarRw = 0x03,
		Text = 0x04,
		LinkVarRo = 0x05,
		LinkVarRw = 0x06
	}
}
