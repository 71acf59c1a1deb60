/*
 * Builds one control per ControlItem through ControlFactory and arranges their views into rows of
 * horizontal LinearLayouts that fit a given section width. CreateLayouts works in two passes. The
 * first pass tags each item as starting a row, joining the current row, or stacking under the
 * previous item in a vertical column. The second pass walks those tags to build the layout tree.
 * Consecutive items of the same control type stack while the column stays under _maxLineHeight and
 * the item does not ask for a new block.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using System.Collections.Generic;
using System.Drawing;
using QuavaRel.DiagnosticApp.Core.Interface;
using System;

namespace QuavaRel.DiagnosticApp.Android
{
	public class OperationSectionData
	{
		ControlItem[] _items;
		IOperationControl[] _controls;
		Activity _context;
		public LinearLayout[] HorizontalLayouts { get; private set; }
		/// <summary>
		/// Column height limit, in the same units that GetHeight returns.
		/// </summary>
		private int _maxLineHeight = 300;
		public OperationSectionData (ControlItem[] items, Activity context, int sectionWidth, bool isLand)
		{
			_items = items;
			_context = context;
			// Controls must exist before CreateLayouts, which reads their sizes and views.
			CreateControls (isLand);
			CreateLayouts (sectionWidth, isLand);
		}
		void CreateControls (bool isLand)
		{
			_controls = new IOperationControl[_items.Length];

			for (int i = 0; i < _controls.Length; i++) {
				_controls [i] = ControlFactory.GetControl (_items [i], _context, isLand);
			}
		}
		/// <summary>
		/// Линии над нормальными элементами
		/// </summary>
		/// <param name="sectionWidth">Section width.</param>
		void CreateLayouts (int sectionWidth, bool isLand)
		{
			int fstLength = _items.Length;
			float currentHorizWidth = 0;
			float currentHorizHeight = 0;
			float currentVertHeight = 0;

			HorizontalLayouts = new LinearLayout[_items.Length];
			// With no items, HorizontalLayouts stays an empty array rather than null.
			if (_items.Length == 0) { //если секция была пустая
				return;
			}
			// Holds the ItemPosition tag of each item as a byte; horizGroops collects the width
			// and height of each finished row.
			var itemsLenghts = new byte[fstLength];
			//расчет расположения основных элементов 
			var horizGroops = new List<SizeF> (); //для расчета вертикального расположения
			for (int i = 0; i < fstLength; i++) {
				// An item stacks when it has the same TypeOfControl as the previous item, the
				// column stays below _maxLineHeight and NewBlock is unset. Example with heights of
				// 100 and a limit of 300: the first item sets currentVertHeight to 100, the second
				// stacks because 200 is under the limit, and the third gives 300, which is not
				// below the limit, so it goes back into the row.
				if (i > 0 && _controls [i].Item.TypeOfControl == _controls [i - 1].Item.TypeOfControl && 
					currentVertHeight + _controls [i].GetHeight (isLand) < _maxLineHeight && !_controls [i].Item.NewBlock) {
					currentVertHeight += _controls [i].GetHeight (isLand);
					if (currentHorizHeight < currentVertHeight) {
						currentHorizHeight = currentVertHeight;
					}
					itemsLenghts [i] = (byte)ItemPosition.InVert;
				} else {
					// Resets the column height; the branches below set it to this item's height
					// because the item can become the top of a new column.
					currentVertHeight = 0;
					// Stacked items add no row width. If this item would push the row past
					// sectionWidth, the row's size is saved and this item begins a new row.
					if (currentHorizWidth + _controls [i].GetWidth (isLand) > sectionWidth) {
						horizGroops.Add (new SizeF (currentHorizWidth, currentHorizHeight));
						itemsLenghts [i] = (byte)ItemPosition.Begin;
						currentHorizWidth = _controls[i].GetWidth(isLand);
						currentHorizHeight = _controls[i].GetHeight(isLand);
						currentVertHeight = _controls[i].GetHeight(isLand);
					} else {
						itemsLenghts [i] = (byte)ItemPosition.InHoriz;
						currentHorizWidth += _controls [i].GetWidth (isLand);
						if (currentHorizHeight < _controls [i].GetHeight (isLand)) {
							currentHorizHeight = _controls [i].GetHeight (isLand);
						}
						currentVertHeight = _controls[i].GetHeight(isLand);
					}
				}
			}
			horizGroops.Add (new SizeF (currentHorizWidth, currentHorizHeight));
			// Forces item 0 to Begin, because the loop may have tagged it InHoriz, so that the
			// second pass creates the first row before anything is added to it.
			itemsLenghts [0] = (byte)ItemPosition.Begin;

			//перенос в слои
			var horizLayouts = new List<LinearLayout> (horizGroops.Count);
			LinearLayout currentHorizLayout = null;
			LinearLayout currentVertLayout = null;
			for (int i = 0; i < fstLength; i++) {
				int itemLenght = itemsLenghts [i];
				switch (itemLenght) {
				case (int)ItemPosition.Begin:
					if (currentHorizLayout != null) {
						horizLayouts.Add (currentHorizLayout);
					}
					currentHorizLayout = GetNewHorizLayout (_context);
					// If the next item stacks under this one, this view heads a new vertical
					// layout, which joins the row only when its last stacked item is reached.
					if (i != fstLength - 1 && itemsLenghts [i + 1] == (int)ItemPosition.InVert) {
						currentVertLayout = GetNewVertLayout(_context);
						currentVertLayout.AddView(_controls[i].ControlView);
					}
					else {
						currentHorizLayout.AddView(_controls[i].ControlView);
					}
					break;
				case (int)ItemPosition.InHoriz:
					if (i != fstLength - 1 && itemsLenghts [i + 1] == (int)ItemPosition.InVert) {
						currentVertLayout = GetNewVertLayout (_context);
						currentVertLayout.AddView (_controls [i].ControlView);
					} else {
						currentHorizLayout.AddView (_controls [i].ControlView);
					}
					break;
				case (int)ItemPosition.InVert:
					// currentVertLayout always exists here: item 0 is never InVert, and the item
					// before any InVert item created the column.
					currentVertLayout.AddView (_controls [i].ControlView);
					if (i == fstLength - 1 || itemsLenghts[i + 1] != (int)ItemPosition.InVert) {
						currentHorizLayout.AddView (currentVertLayout);
						currentVertLayout = null;
					}
					break;
				}
			}
			// Adds the last row, which the Begin case only stores when the next row starts.
			horizLayouts.Add (currentHorizLayout);

			// Replaces the per-item array allocated earlier, so the length now equals the number
			// of rows.
			HorizontalLayouts = horizLayouts.ToArray ();
		}
		LinearLayout GetNewHorizLayout (Context context)
		{
			var result = new LinearLayout (context) {
				Orientation = Orientation.Horizontal
			};
			result.SetGravity (GravityFlags.Center);
			result.LayoutParameters = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
			return result;
		}
		LinearLayout GetNewVertLayout (Context context)
		{
			var result = new LinearLayout (context) {
				Orientation = Orientation.Vertical
			};
			result.SetGravity (GravityFlags.CenterVertical);
			result.LayoutParameters = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
			return result;
		}
		public void DisposeObjectiveC ()
		{
			foreach (var control in _controls) {
				control.DisposeObjectiveC ();
			}
			_controls = null;
			_context = null;
			_items = null;
			_context = null;
			HorizontalLayouts = null;
		}
	}
}
