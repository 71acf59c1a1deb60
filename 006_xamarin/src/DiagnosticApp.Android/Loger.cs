/*
 * A logging contract that takes plain strings at info, error and successful-exit-and-dispose
 * levels.
 */
namespace QuavaRel.MenuDisplay.Android
{
	public interface ILoger
	{
		void WriteInfo(string str);
		void WriteError(string str);
		void WriteSuccessfulExitAndDispose(string str);
	}
}
