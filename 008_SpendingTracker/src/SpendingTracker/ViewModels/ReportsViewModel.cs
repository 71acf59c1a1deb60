/*
 * Supplies the colour lists used by the report charts: one list for the pie and bar charts over
 * Categories, and one for the expense pie over ExpenseCategories. The PieColours getter builds all
 * three lists in a single pass and caches them. BarColours and ExpensePieColours read PieColours
 * to start that build when their own list is still null. Each category uses its own parsed colour
 * if it has one; otherwise it gets a fallback chosen by its position in the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SpendingTracker.Models;
using SpendingTracker.Services;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using SpendingTracker.Utilities;

namespace SpendingTracker.ViewModels
{
	public sealed class ReportsViewModel
		: ReportsViewModelBase
	{
		System.Random random;
		/// <summary>
		/// Named colours for fallback positions 4 to 23. Holding exactly 20 entries is what keeps
		/// systemColours[i-4] in range for every i below 24.
		/// </summary>
		List<Color> systemColours;
		public ReportsViewModel(INavigationService navService, IAlertService alertService, IAppService appService)
			: base(navService, alertService, appService)
		{
			random = new Random();
			systemColours = new List<Color>{
				Color.BlueViolet,
				Color.Brown,
				Color.Gold,
				Color.HotPink,
				Color.Lavender,
				Color.Bisque,
				Color.Chocolate,
				Color.Gray,
				Color.Aquamarine,
				Color.Firebrick,
				Color.DarkSalmon,
				Color.Indigo,
				Color.Khaki,
				Color.DodgerBlue,
				Color.Olive,
				Color.Orchid,
				Color.Goldenrod,
				Color.LightSteelBlue,
				Color.GreenYellow,
				Color.MistyRose
			};
		}
		/// <summary>
		/// Returns an opaque colour with each channel drawn from 0 to 254, because Random.Next(255)
		/// excludes 255. The index argument does not affect the result. Since PieColours caches its
		/// lists, a random colour stays fixed until that list is replaced through a setter.
		/// </summary>
		private Color defaultPieSliceColorForIndex(int pieSliceIndex)
		{
			byte red = (byte)random.Next(255);
			byte green = (byte)random.Next(255);
			byte blue = (byte)random.Next(255);
			return Color.FromArgb(255, red, green, blue);
		}

		List<Color> _barColours;
		public List<Color> BarColours
		{
			get
			{
				if(_barColours != null)
					return _barColours;
				// Reading PieColours fills _barColours as a side effect when nothing is cached
				// yet. If _pieColours was already assigned through its setter, no build happens
				// and this getter can still return null.
				var pieColours = PieColours;
				return _barColours;
			}
			set
			{
				_barColours = value;
			}
		}
		private Color createBarGradient(Color colour)
		{
			// The bar colour is returned unchanged, so each bar matches the pie slice at the same
			// index.
			var retVal = colour;
			return retVal;
		}

		List<Color> _expensePieColours;
		public override List<Color> ExpensePieColours {
			get{
				if (_expensePieColours != null) {
					return _expensePieColours;
				}
				// Uses the same lazy trigger as BarColours: reading PieColours fills
				// _expensePieColours when no pie list is cached.
				var pieColours = PieColours;
				return _expensePieColours;
			}

			set{ _expensePieColours = value; }
		}
		List<Color> _pieColours;
		public override List<Color> PieColours
		{
			get
			{
				if (_pieColours != null)
					return _pieColours;

				// All three lists are created in the same pass, so the bar list stays aligned
				// index for index with the pie list.
				_pieColours = new List<Color>();
				_barColours = new List<Color>();
				_expensePieColours = new List<Color>();
				// i counts every category, including those with their own colour. A fallback
				// therefore depends on the category's position in the list, not on how many
				// fallbacks came before it.
				int i = 0;
				foreach(TransactionViewModel item in Categories)
				{
					var colour = Utils.getColourFromString(item.Category.Colour);
					Color? pieCol = null;
					if(colour.HasValue)
					{
						pieCol = Color.FromArgb(
							colour.Value.A,
							colour.Value.R,
							colour.Value.G,
							colour.Value.B
						);
					}
					if(pieCol.HasValue)
					{
						_pieColours.Add(pieCol.Value);
						_barColours.Add(createBarGradient(pieCol.Value));
					}
					else
					{
						// Positions 0 to 3 get fixed colours, and positions 4 to 23 take
						// systemColours[i-4]; for example, i = 5 gives Brown. Position 24 and
						// beyond get a random colour.
						switch(i)
						{
							case 0:
								pieCol = Color.FromArgb(255, 76, 76, 255);
								_pieColours.Add(pieCol.Value);
								_barColours.Add(createBarGradient(pieCol.Value));
								break;
							case 1:
								pieCol = Color.FromArgb(255, 255, 76, 76);
								_pieColours.Add(pieCol.Value);
								_barColours.Add(createBarGradient(pieCol.Value));
								break;
							case 2:
								pieCol = Color.FromArgb(255, 76, 255, 76);
								_pieColours.Add(pieCol.Value);
								_barColours.Add(createBarGradient(pieCol.Value));
								break;
							case 3:
								pieCol = Color.FromArgb(255, 255, 127, 25);
								_pieColours.Add(pieCol.Value);
								_barColours.Add(createBarGradient(pieCol.Value));
								break;
							default:
								if(i < 24)
								{
									var defCol = (System.Drawing.Color)systemColours[i-4];
									pieCol = defCol;
								}
								else
								{
									pieCol = defaultPieSliceColorForIndex(i);
								}
								_pieColours.Add(pieCol.Value);
								_barColours.Add(createBarGradient(pieCol.Value));
								break;
						}
					}
					i++;
				}
				// Restarts the position count so that expense fallbacks follow the same scheme as
				// above, independent of how many entries Categories had.
				i = 0;
				foreach(TransactionViewModel item in ExpenseCategories)
				{
					var colour = Utils.getColourFromString(item.Category.Colour);
					Color? pieCol = null;
					if(colour.HasValue)
					{
						pieCol = Color.FromArgb(
							colour.Value.A,
							colour.Value.R,
							colour.Value.G,
							colour.Value.B
						);
					}
					// Expense colours feed only the expense pie list; no bar colour is added for
					// them.
					if(pieCol.HasValue)
					{
						_expensePieColours.Add(pieCol.Value);
					}
					else
					{
						switch(i)
						{
							case 0:
								pieCol = Color.FromArgb(255, 76, 76, 255);
								_expensePieColours.Add(pieCol.Value);
								break;
							case 1:
								pieCol = Color.FromArgb(255, 255, 76, 76);
								_expensePieColours.Add(pieCol.Value);
								break;
							case 2:
								pieCol = Color.FromArgb(255, 76, 255, 76);
								_expensePieColours.Add(pieCol.Value);
								break;
							case 3:
								pieCol = Color.FromArgb(255, 255, 127, 25);
								_expensePieColours.Add(pieCol.Value);
								break;
							default:
								if(i < 24)
								{
									var defCol = (System.Drawing.Color)systemColours[i-4];
									pieCol = defCol;
								}
								else
								{
									pieCol = defaultPieSliceColorForIndex(i);
								}
								_expensePieColours.Add(pieCol.Value);
								break;
						}
					}
					i++;
				}

				return _pieColours;
			}
			set { _pieColours = value; }

		}
		  static double [,] colorLookupTable = new double [,] {
      {   1.0,    0.0,    0.0 },  // (red)
      {   0.0,    1.0,    0.0 },  // (green)
      {   0.0,    0.0,    1.0 },  // (blue)
      {   1.0,    1.0,    0.0 },  // (yellow)
      {  0.25,   0.50,   0.25 },
      {   1.0,    0.0,    1.0 },  // (purple)
      {  0.50,   0.50,   0.50 },  // (grey)
      {  0.25,   0.50,    0.0 },
      {  0.25,  0.25,   0.25 },
      {   0.0,    1.0,    1.0 }   // (turquoise)
    } ;
	}
}
