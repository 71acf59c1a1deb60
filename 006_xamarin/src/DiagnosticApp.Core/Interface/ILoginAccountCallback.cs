/*
 * A callback for the login outcome that receives a ResultEnum and a message string.
 */
using QuavaRel.MenuProtocol.Threading;

namespace QuavaRel.MenuProtocol.Interfaces
{
	public interface ILoginAccountCallback
	{
		void Result(ResultEnum x, string msg);
	}
}
