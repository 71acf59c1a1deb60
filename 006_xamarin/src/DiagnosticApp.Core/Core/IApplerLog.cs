/*
 * A logger with five severity methods, each taking any object as its message;
 * ICommonInterface.MenuLoger exposes one.
 */
using System;
namespace QuavaRel.MenuProtocol
{
	public interface IApplerLoger
	{
		void Debug(Object message);
		void Info(Object message);
		void Fatal(Object message);
		void Error(Object message);
		void Warn(Object message);
	}
}
