/*
 * The implicit enum values 0, 1 and 2 match the "0", "1" and "2" fixed panel codes.
 */
namespace QuavaRel.DiagnosticApp.OperationItems
{
	public enum FixedPanelType
	{
		None,
		WindTurbine,
		ParkControl
	}
}
