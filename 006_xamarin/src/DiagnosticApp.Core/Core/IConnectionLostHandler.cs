/*
 * An internal, one-method contract for reacting to a lost connection.
 */
namespace QuavaRel.MenuProtocol.SAL
{
	internal interface IConnectionLostHandler
	{
		void OnConnectionLost();
	}
}
