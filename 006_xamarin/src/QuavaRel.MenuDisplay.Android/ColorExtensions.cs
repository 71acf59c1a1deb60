/*
 * Converts an Android Color to a System.Drawing.Color with the same alpha, red, green and blue.
 */
using Android.Graphics;

namespace QuavaRel.DiagnosticApp.Android
{
    public static class ColorExtenstions
    {
        public static System.Drawing.Color ToSystemDrawing(this Color color) => System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
    }
}
