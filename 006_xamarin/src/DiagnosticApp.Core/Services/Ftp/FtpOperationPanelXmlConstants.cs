/*
 * Node and value names for the operation panel XML, grouped by the inline comments into header,
 * layout, fixed-panel type codes and control fields. All are compile-time string constants, so any
 * code keyed on them needs these exact literals in the file.
 */
using System;
namespace QuavaRel.DiagnosticApp.Core.Services.Ftp
{
	public static class OperationPanelXmlConstants
	{
		//top layer
		public const string Root = "operation_panel";

		//header
		public const string Header = "header";
		public const string File = "file";
		public const string Version = "version";
		/// <summary>
		/// Holds "type", the same text as Type, so the header's layout type and a control's kind
		/// share one name.
		/// </summary>
		public const string LayoutType = "type";
		public const string Description = "descrioption";
		public const string Info = "info";
		public const string Date = "date";
		public const string Crc = "crc";

		//layout
		public const string Layout = "layout";
		public const string FixedPanel = "fixed_panel";
		public const string UserPanel = "user_panel";

		//layout sub
		public const string Section = "section";
		//fix panel types
		public const string FixedPanelTypeNone = "0";
		/// <summary>
		/// These codes match the implicit FixedPanelType values: "1" parses to 1, which is
		/// WindTurbine, "2" to ParkControl, and "0" to None.
		/// </summary>
		public const string FixedPanelTypeWindTurbine = "1";
		public const string FixedPanelTypeParkControl = "2";

		//control
		public const string Control = "control";
		/// <summary>
		/// Each limit and the red zone have a plain name and a Vardb variant under a name of its
		/// own.
		/// </summary>
		public const string Name = "name";
		public const string Label = "label";
		public const string Vardb = "vardb";
		public const string Unit = "unit";
		public const string MinValue = "minValue";
		public const string MinValueVardb = "minValueVardb";
		public const string MaxValue = "maxValue";
		public const string MaxValueVardb = "maxValueVardb";
		public const string RedZone = "redZone";
		public const string RedZoneVardb = "redZoneVardb";
		public const string Id = "id";
		public const string ValueAngle = "valueAngle";
		public const string Primary = "primaryControl";

		public const string Type = "type";
		/// <summary>
		/// The values a control's type can take; each string here is distinct.
		/// </summary>
		public const string TypeText = "text";
		public const string TypeTextValueBox = "textValueBox";
		public const string TypeLinearGauge = "linearGauge";
		public const string TypeLinearGaugeVertical = "linearGaugeVertical";
		public const string TypeCircularGauge = "circularGauge";
		public const string TypeHeaderItem = "headerItem";
		public const string TypeChartAngle = "chartAngle";
		public const string TypeVisibleAngle = "visibleAngle";

		public const string NewBlock = "newBlock";
	}
}
