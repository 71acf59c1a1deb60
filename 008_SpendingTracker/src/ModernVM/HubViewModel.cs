/*
 * Supplies the hub's pie chart with one colour per category, converting each category's stored
 * colour string into a System.Drawing.Color. The list is built on the first read of PieColours
 * from the Categories sequence, and is then returned as is until the setter replaces it.
 * Categories without a usable colour get a fallback chosen by their position: four fixed colours,
 * then a twenty-entry named palette, then random colours.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Android.App;
using Android.Widget;
using Android.Content;

using Java.Lang;

using SpendingTracker.Services;
using SpendingTracker.Utilities;


namespace SpendingTracker.ViewModels
{
    public class HubViewModel : HubViewModelBase
    {

        /// <summary>
        /// random feeds colours beyond the fixed palette; systemColours covers fallback indexes 4
        /// to 23.
        /// </summary>
        Random random;
        List<Color> systemColours;

        List<object> pieColours;

        public HubViewModel(INavigationService navService, IAlertService alertService, IAppService appService) : base(navService, alertService, appService)
        {
            random = new Random();
            systemColours = new List<Color>() { Color.BlueViolet, Color.Brown, Color.Gold, Color.HotPink, Color.Lavender, Color.Bisque, Color.Chocolate, Color.Gray, Color.Aquamarine, Color.Firebrick, Color.DarkSalmon, Color.Indigo, Color.Khaki, Color.DodgerBlue, Color.Olive, Color.Orchid, Color.Goldenrod, Color.LightSteelBlue, Color.GreenYellow, Color.MistyRose };
        }

        /// <summary>
        /// Returns an opaque colour with each component from 0 to 254, because Next's upper bound
        /// is exclusive. The index argument does not affect the result, so each call can differ.
        /// </summary>
        Color defaultPieSliceColorForIndex(int pieSliceIndex)
        {
            var r = (byte)random.Next(255);
            var g = (byte)random.Next(255);
            var b = (byte)random.Next(255);

            return Color.FromArgb(255, r, g, b);
        }

        public override List<object> PieColours
        {
            get
            {

                // Cached list; assigning null through the setter makes the next read rebuild it.
                if (pieColours != null)
                    return pieColours;

                pieColours = new List<object>();
                int i = 0;
                // i counts every category, including those with their own colour, so a fallback
                // depends on position. Example: if only the third category lacks a colour, i is 2
                // and it gets green (76, 255, 76).
                foreach (TransactionViewModel category in Categories)
                {
                    Android.Graphics.Color? c1 = Utils.getColourFromString(category.Category.Colour);
                    Color? pieSlice = null;

                    if (c1 != null)
                    {
                        Android.Graphics.Color c = c1.Value;

                        pieSlice = Color.FromArgb(c.A, c.R, c.G, c.B);
                    }

                    if (pieSlice != null)
                    {
                        pieColours.Add(pieSlice.Value);
                    }
                    else
                    {

                        switch (i)
                        {
                            case 0:
                                pieSlice = Color.FromArgb(255, 76, 76, 255);
                                pieColours.Add(pieSlice.Value);
                                break;
                            case 1:
                                pieSlice = Color.FromArgb(255, 255, 76, 76);
                                pieColours.Add(pieSlice.Value);
                                break;
                            case 2:
                                pieSlice = Color.FromArgb(255, 76, 255, 76);
                                pieColours.Add(pieSlice.Value);
                                break;
                            case 3:
                                pieSlice = Color.FromArgb(255, 255, 127, 25);
                                pieColours.Add(pieSlice.Value);
                                break;
                            default:
                                // Indexes 4 to 23 map to systemColours[0] to [19]; for example i =
                                // 5 gives Brown. Index 24 and above get a random colour.
                                if (i < 24)
                                {
                                    pieSlice = systemColours[i - 4];
                                }
                                else {
                                    pieSlice = defaultPieSliceColorForIndex(i);
                                }
                                pieColours.Add(pieSlice.Value);
                                break;
                        }

                    }
                    i++;
                }

                return pieColours;
            }

            set
            {
                pieColours = value;
            }
        }
    }
}
