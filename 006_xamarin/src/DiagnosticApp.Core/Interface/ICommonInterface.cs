/*
 * Platform services the shared core consumes: a logger, device id bytes, an IsIos flag,
 * translation, file lookup, a power index, main-thread dispatch and a limit on charts per page.
 */
using System;
using QuavaRel.MenuProtocol;

namespace QuavaRel.DiagnosticApp.Core.Interface
{
	public interface ICommonInterface
	{
		IApplerLoger MenuLoger { get; }

		byte[] DeviceId { get; }

		bool IsIos { get; }

		string Translate(string id);
		string GetFile(string name, string extension);
		int GetDevicePowerIndex { get; }
		void InvokeOnMainThread(Action action);
		int MaxChartsOnPage { get; }
	}
}
