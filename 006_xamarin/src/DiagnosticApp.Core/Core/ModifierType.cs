/*
 * Byte-backed modifier kinds, the type that IValue.ApplyModifiers takes; None is 0.
 */
namespace QuavaRel.MenuProtocol.BL.Protocol
{
	internal enum ModifierType : byte
	{
		None = 0,
		Divide = 1,
		Multiply = 2,
		MultiplyExp = 3,
		DivideExp = 4
	}
}
