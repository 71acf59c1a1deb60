/*
 * Supplies a shared logger for the menu protocol whose methods all ignore their message, so
 * logging through it has no effect.
 */
using QuavaRel.MenuProtocol;

namespace QuavaRel.DiagnosticApp.Android
{
	public class MenuLoger : IApplerLoger
	{
		public static MenuLoger Instance = new MenuLoger();

		public void Debug(object message)
		{
		}

		public void Info(object message)
		{
		}

		public void Fatal(object message)
		{
		}

		public void Error(object message)
		{
		}

		public void Warn(object message)
		{
		}
	}
}
