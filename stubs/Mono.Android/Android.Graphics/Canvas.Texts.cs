// Part of the stand-in for Android.Graphics.Canvas: the text drawn on it, where it was drawn (the translation applied),
// in drawing order; a PDF page's canvas gives its text to the document (Android.Graphics.Pdf.PdfDocument).
using System.Collections.Generic;

namespace Android.Graphics
{
	public partial class Canvas
	{
		float dx, dy;

		public List<(float x, float y, string text)> Texts { get; } = new List<(float x, float y, string text)> ();
	}
}
