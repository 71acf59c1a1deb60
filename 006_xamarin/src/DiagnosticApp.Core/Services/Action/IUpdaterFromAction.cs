/*
 * Receives one ResultItem together with an UpdateCounter through a single Update call.
 */
using System;
using QuavaRel.ActionProtocol.BL.ResultItems;

namespace QuavaRel.DiagnosticApp.Core.Services.Action
{
	public interface IUpdaterFromAction
	{
		void Update(ResultItem x, UpdateCounter counter);
	}
}
