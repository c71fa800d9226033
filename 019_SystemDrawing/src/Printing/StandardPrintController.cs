using SkiaSharp;

namespace System.Drawing.Printing
{
	/// <summary>
	/// Represents a print controller that prints a document to a PDF file.
	/// </summary>
	public class StandardPrintController : PrintController
	{
		/// <summary>
		/// Created in OnStartPrint and closed in OnEndPrint, so the page methods are only valid
		/// between those two calls.
		/// </summary>
		SKDocument skDocument;
		
		/// <summary>
		/// Called when the print document is printing.
		/// </summary>
		/// <param name="document">
		/// The document being printed.
		/// </param>
		/// <param name="e">
		/// The PrintEventArgs.
		/// </param>
		public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
		{
			// Opens the PDF at OutputFileName. The raster DPI follows the default page resolution,
			// so 300 dpi rasterizes fallback content at 300 dpi.
			skDocument= SKDocument.CreatePdf(document.OutputFileName, new SKDocumentPdfMetadata() { EncodingQuality = 100, RasterDpi = document.DefaultPageSettings.Resolution, Creator="FastReport"});				
		}

		/// <summary>
		/// Called when the print document has finished printing.
		/// </summary>
		/// <param name="document">
		/// The document being printed.
		/// </param>
		/// <param name="e">
		/// The PrintEventArgs.
		/// </param>
		public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
		{		
			// Close finalizes and writes the PDF; it has to come before Dispose or the file is
			// left incomplete.
			skDocument.Close();			
			skDocument.Dispose();		
		}

		/// <summary>
		/// Called when the printer starts a new page.
		/// </summary>
		/// <param name="document">
		/// The document being printed.
		/// </param>
		/// <param name="e">
		/// The PrintPageEventArgs.
		/// </param>
		public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
		{		
			// PageBounds is in hundredths of an inch and PDF units are points, at 72 per inch. A4
			// at 827 by 1169 becomes about 595.4 by 841.7 points.
			Graphics skGraphics = new Graphics(skDocument.BeginPage(e.PageBounds.Width / 100.0f * 72, e.PageBounds.Height / 100.0f * 72));
			//Scale for fonts use pixels instead of points for text size.
			skGraphics.FontScale = 72f / 96f;
			return skGraphics;						
		}

		/// <summary>
		/// Called when the page has finished printing.
		/// </summary>
		/// <param name="document">
		/// The document being printed.
		/// </param>
		/// <param name="e">
		/// The PrintPageEventArgs.
		/// </param>
		public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
		{			
			// Must be paired with each BeginPage from OnStartPage before the next page starts or
			// the document closes.
			skDocument.EndPage();
		}
	}
}
