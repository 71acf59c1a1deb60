namespace QuavaRel.DiagnosticApp.Android
{
	/// <summary>
	/// Place of a control in a section: starts a new row, goes on the row, or goes under the previous one
	/// </summary>
	public enum ItemPosition : byte
	{
		Begin,
		InHoriz,
		InVert
	}
}
