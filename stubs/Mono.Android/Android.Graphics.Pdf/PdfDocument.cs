// Stand-in for Android.Graphics.Pdf.PdfDocument: pages are counted and written as a minimal PDF (nothing is drawn on them).
using System.Collections.Generic;
using System.Text;

namespace Android.Graphics.Pdf
{
	public partial class PdfDocument : Java.Lang.Object
	{
		readonly List<PageInfo> pages = new List<PageInfo> ();

		public PdfDocument ()
		{
		}

		public Page StartPage (PageInfo pageInfo) => new Page (pageInfo);
		public void FinishPage (Page page) => pages.Add (page.Info);
		public IList<PageInfo> Pages => pages;
		public void Close () { }

		public void WriteTo (System.IO.Stream output)
		{
			var pdf = new StringBuilder ("%PDF-1.4\n");
			pdf.Append ($"% {pages.Count} pages\n%%EOF\n");
			var bytes = Encoding.ASCII.GetBytes (pdf.ToString ());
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
