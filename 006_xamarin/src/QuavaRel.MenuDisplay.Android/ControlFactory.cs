/*
 * Creates the Android control matching a ControlItem's type, gives it the item and context to
 * start requesting data, then sizes it for the orientation.
 */
using System;
using Android.Content;
using QuavaRel.DiagnosticApp.Core.OperationItems;

namespace QuavaRel.DiagnosticApp.Android
{
	public static class ControlFactory
	{
		public static IOperationControl GetControl(ControlItem item, Context context, Boolean isLandscape)
		{
			IOperationControl control = null;

			// Only the circular gauge, linear gauge and text types create a control.
			switch(item.TypeOfControl)
			{
				case ControlItem.ControlType.CircularGauge:
					control = new CircularGaugeControl();
					break;

				case ControlItem.ControlType.LinearGauge:
					control = new LinearGaugeControl();
					break;

				case ControlItem.ControlType.Text:
					control = new TextControl();
					break;
			}

			control.SetNewItemAndStartRequesting(item, context);
			control.SetSize(isLandscape);
			
			return control;
		}
	}
}
