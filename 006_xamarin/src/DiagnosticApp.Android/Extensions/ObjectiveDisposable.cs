/*
 * Declares a single contract: one parameterless void call, DisposeObjectiveC, which returns
 * nothing.
 */
namespace QuavaRel.DiagnosticApp.Core.Interface
{
	public interface IObjectiveDisposable
	{
		void DisposeObjectiveC();
	}
}
