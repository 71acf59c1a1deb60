/*
 * An internal unit of work with a single parameterless DoWork method.
 */
namespace QuavaRel.MenuProtocol.Threading
{
	internal interface IWorker
	{
		void DoWork();
	}
}
