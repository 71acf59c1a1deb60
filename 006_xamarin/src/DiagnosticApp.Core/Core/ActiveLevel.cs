/*
 * There are only two distinct values: Active is 0, and Inactive and ReadOnly are aliases of
 * NonActive, which is 1.
 */
namespace QuavaRel.MenuProtocol.BL.Protocol
{
	public enum ActiveLevel : int
	{
		Active = 0x00,
		NonActive = 0x01,
		Inactive = NonActive,
		ReadOnly = NonActive
	}
}
