/*
 * Holds one action button's settings: label, show-if-room flag, tag, drawable id and click
 * callback.
 */
using System;

namespace QuavaRel.DiagnosticApp.Android
{
	public class ButtonItem
	{
		public String Name { get; set; }
		public Boolean ShowIfRoom { get; set; }
		public Int32 Tag { get; set; }
		public Int32 DrawableId { get; set; }
                public IButtonClickCallback Callback { get; set; }
	}
}
