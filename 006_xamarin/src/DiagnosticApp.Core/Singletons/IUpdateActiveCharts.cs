/*
 * Receives a list of VarDbItem entries through a single UpdateActive call.
 */
using System.Collections.Generic;
using QuavaRel.DiagnosticApp.Core.Services.Action;

namespace QuavaRel.DiagnosticApp.Core.Singletons
{
	public interface IUpdateActiveCharts
	{
		void UpdateActive(List<VarDbItem> items);
	}
}
