// Stand-in for Android.Graphics.Pdf.PdfDocument: a plain renderer. Each finished page keeps the text drawn on its
// canvas (views drawn with View.Draw give their texts), and WriteTo writes a minimal valid PDF: one page per page, the
// text drawn at one height as one line (Helvetica, Latin-1), top to bottom; nothing else is drawn.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Android.Graphics.Pdf
{
	public partial class PdfDocument : Java.Lang.Object
	{
		readonly List<Page> pages = new List<Page> ();

		public PdfDocument ()
		{
		}

		public Page StartPage (PageInfo pageInfo) => new Page (pageInfo);
		public void FinishPage (Page page) => pages.Add (page);
		public IList<PageInfo> Pages => pages.Select (p => p.Info).ToList ();
		public void Close () { }

		public void WriteTo (System.IO.Stream output)
		{
			var latin1 = Encoding.Latin1;
			var objects = new List<string> {
				"<< /Type /Catalog /Pages 2 0 R >>",
				"<< /Type /Pages /Kids [" + string.Join (" ", pages.Select ((p, i) => $"{4 + 2 * i} 0 R")) + $"] /Count {pages.Count} >>",
				"<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
			};
			for (var i = 0; i < pages.Count; i++) {
				var info = pages [i].Info;
				var content = new StringBuilder ();
				foreach (var line in pages [i].Canvas.Texts.Select ((t, order) => (t, order)).GroupBy (e => (int) e.t.y).OrderBy (g => g.Key)) {
					var text = string.Join ("  ", line.OrderBy (e => e.order).Select (e => e.t.text.Replace ("\n", " ")));
					var x = line.Min (e => e.t.x);
					var escaped = text.Replace ("\\", "\\\\").Replace ("(", "\\(").Replace (")", "\\)");
					content.Append (string.Format (CultureInfo.InvariantCulture, "BT /F1 10 Tf {0:0.##} {1:0.##} Td ({2}) Tj ET\n", x, info.Height - line.Key - 10, escaped));
				}
				objects.Add ($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {info.Width} {info.Height}] /Resources << /Font << /F1 3 0 R >> >> /Contents {5 + 2 * i} 0 R >>");
				objects.Add ($"<< /Length {latin1.GetByteCount (content.ToString ())} >>\nstream\n{content}endstream");
			}
			var pdf = new StringBuilder ("%PDF-1.4\n");
			var offsets = new List<int> ();
			for (var i = 0; i < objects.Count; i++) {
				offsets.Add (latin1.GetByteCount (pdf.ToString ()));
				pdf.Append ($"{i + 1} 0 obj\n{objects [i]}\nendobj\n");
			}
			var xref = latin1.GetByteCount (pdf.ToString ());
			pdf.Append ($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
			foreach (var offset in offsets)
				pdf.Append ($"{offset:D10} 00000 n \n");
			pdf.Append ($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
			var bytes = latin1.GetBytes (pdf.ToString ());
			output.Write (bytes, 0, bytes.Length);
		}

		public partial class Page : Java.Lang.Object
		{
			internal Page (PageInfo info)
			{
				Info = info;
			}

			internal PageInfo Info { get; }
			public Canvas Canvas { get; } = new Canvas ();
		}

		public sealed partial class PageInfo : Java.Lang.Object
		{
			internal int Width, Height, Number;

			public partial class Builder : Java.Lang.Object
			{
				readonly PageInfo info = new PageInfo ();

				public Builder (int pageWidth, int pageHeight, int pageNumber)
				{
					info.Width = pageWidth;
					info.Height = pageHeight;
					info.Number = pageNumber;
				}

				public PageInfo Create () => info;
			}
		}
	}
}
