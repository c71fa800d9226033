/*
 * Writes the main document part of a Word export in one of two layouts: a single table built from
 * ReportTableData, or free-standing shapes placed at absolute positions. In the free layout,
 * ExportPage walks every object on a page and the Draw methods append runs, pictures and shapes to
 * the shared StringBuilder sb. ExportDocument later writes that buffer between a fixed header with
 * shape type definitions and the page section. In table mode, ExportDocument writes the table
 * properties, the grid and each row straight to the file, and DrawTextBox uses sb only as a
 * scratch buffer for one paragraph at a time. Every picture takes the next value of the shared
 * imageCount, whichever method creates it, so picture names and relation numbers (imageCount plus
 * 10) differ between calls. Any ExportPage calls must come before ExportDocument, which writes the
 * file and then calls WBojYnTyq.
 */
#pragma warning disable 1591

namespace WordExport // ooXml exporters
{

	#region OOXMLPart (Part 1)
	/// <summary>
	/// Holds the state of one export: sb collects markup across calls until it is written,
	/// imageCount numbers pictures, and cachedCheckboxes maps a checkbox name plus its state to the
	/// picture entry made for it.
	/// </summary>
	class WordMlWriter : DocumentPartBase // OOXMLPart
	{
		/// <summary>
		/// Export whose vGQw66xyQ() supplies the directory that DrawImage, DrawObject and
		/// DrawPicture write picture data into.
		/// </summary>
		private FastReport.Export.OoXML.OOExportBase ooExport;
		/// <summary>
		/// Shared output buffer. Free-layout markup piles up here across ExportPage calls, while
		/// DrawTextBox writes it out and replaces it with a new builder after each paragraph.
		/// </summary>
		private System.Text.StringBuilder sb;
		/// <summary>
		/// Keyed by the checkbox Name followed by Checked as text, for example "CheckBox1True", so
		/// each name and state pair gets one picture.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, ImageEntry> cachedCheckboxes;
		/// <summary>
		/// Number of pictures made so far. It is incremented before use, so the first picture is
		/// numbered 1 and gets relation number 11.
		/// </summary>
		private int imageCount;
		/// <summary>
		/// Invariant number format, so coordinates such as 12.5 are written with a dot whatever the
		/// current thread culture is.
		/// </summary>
		private System.Globalization.NumberFormatInfo ni = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;

		/// <summary>
		/// Starts with an empty buffer, an empty checkbox cache and a picture count of zero.
		/// </summary>
		public WordMlWriter(FastReport.Export.OoXML.OOExportBase OoXML)
		{
			ooExport = OoXML;
			sb = new System.Text.StringBuilder();
			cachedCheckboxes = new System.Collections.Generic.Dictionary<string, ImageEntry>();
			imageCount = 0;
		}

		/// <summary>
		/// Fixed relationship type text for this part, returned through StringDecoder.io.
		/// </summary>
		public override string RelationType
		{ get {return StringDecoder.io("aAB0AHQAcAA6AC8ALwBzAGMAaABlAG0AYQBzAC4AbwBwAGUAbgB4AG0AbABmAG8AcgBtAGEAdABzAC4AbwByAGcALwBvAGYAZgBpAGMAZQBEAG8AYwB1AG0AZQBuAHQALwAyADAAMAA2AC8AcgBlAGwAYQB0AGkAbwBuAHMAaABpAHAAcwAvAG8AZgBmAGkAYwBlAEQAbwBjAHUAbQBlAG4AdAA="); }}

		/// <summary>
		/// Fixed content type text for this part.
		/// </summary>
		public override string ContentType
		{ get {return StringDecoder.io("YQBwAHAAbABpAGMAYQB0AGkAbwBuAC8AdgBuAGQALgBvAHAAZQBuAHgAbQBsAGYAbwByAG0AYQB0AHMALQBvAGYAZgBpAGMAZQBkAG8AYwB1AG0AZQBuAHQALgB3AG8AcgBkAHAAcgBvAGMAZQBzAHMAaQBuAGcAbQBsAC4AZABvAGMAdQBtAGUAbgB0AC4AbQBhAGkAbgArAHgAbQBsAA==");  }}

		/// <summary>
		/// Name appended to the export directory and a separator when ExportDocument creates the
		/// output file.
		/// </summary>
		public override string FileName
		{ get {return StringDecoder.io("");  }}

		#region Color (Part 2)
		/// <summary>
		/// Builds a quoted colour value from the R, G and B bytes, each formatted by
		/// NumberFormatter.msZb3MLIF. The alpha channel is ignored, so a fully transparent colour
		/// gives the same text as its opaque twin.
		/// </summary>
		private string QuotedColor(System.Drawing.Color color)
		{
			return StringDecoder.io("IgAjAA==") + NumberFormatter.msZb3MLIF(color.R) + NumberFormatter.msZb3MLIF(color.G) + NumberFormatter.msZb3MLIF(color.B) + StringDecoder.io("IgA=");
		}
		#endregion //Color (Part 2)

		#region Text (Part 3)
		/// <summary>
		/// Copies the text while replacing the characters found by the search set. Text between
		/// matches is copied as is, and each match is replaced by its case's text, or dropped when
		/// its case appends nothing. For "a&lt;b", the loop copies "a", appends the replacement for
		/// '&lt;', moves start to 2, finds no further match and copies "b". Empty text returns
		/// empty, and a null argument throws.
		/// </summary>
		private string XmlEscape(string text)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			int start = 0;
			do
			{
				// The search starts at start, so text already copied is never scanned again.
				int pos = text.IndexOfAny(StringDecoder.io("JgA8AD4A").ToCharArray(), start);
				if (pos == -1) break;
				result.Append(text.Substring(start, pos - start));
				switch (text[pos])
				{
					case '&': result.Append(StringDecoder.io("JgBhAG0AcAA7AA==")); break;
					case '<': result.Append(StringDecoder.io("JgBsAHQAOwA=")); break;
					case '>': result.Append(StringDecoder.io("JgBnAHQAOwA=")); break;
					case '=': break;
				}
				// Resuming one position past the match keeps an already handled character from
				// being found again.
				start = pos = pos + 1;
			}
			while (true);
			// Copies the rest after the last match, or the whole text if nothing matched.
			result.Append(text.Substring(start));
			return result.ToString();
		}
		#endregion //Text (Part 3)

		#region TableProperties (Part 4)
		/// <summary>
		/// Writes a fixed block of table properties that uses no report data. ExportDocument calls
		/// it right after opening the table and before the grid.
		/// </summary>
		private void WriteTableProperties(System.IO.StreamWriter writer)
		{
			writer.WriteLine(StringDecoder.io("PAB3ADoAdABiAGwAUAByAD4A"));
			writer.WriteLine(StringDecoder.io("PAB3ADoAdABiAGwAVwAgAHcAOgB3AD0AIgAwACIAIAB3ADoAdAB5AHAAZQA9ACIAYQB1AHQAbwAiACAALwA+AA=="));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io("PAB3ADoAdABvAHAAIAB3ADoAdgBhAGwAPQAiAG4AbwBuAGUAIgAgAHcAOgBzAHoAPQAiADAAIgAgAHcAOgBzAHAAYQBjAGUAPQAiADAAIgAgAHcAOgBjAG8AbABvAHIAPQAiAGEAdQB0AG8AIgAgAC8APgA="));
			writer.WriteLine(StringDecoder.io("PAB3ADoAbABlAGYAdAAgAHcAOgB2AGEAbAA9ACIAbgBvAG4AZQAiACAAdwA6AHMAegA9ACIAMAAiACAAdwA6AHMAcABhAGMAZQA9ACIAMAAiACAAdwA6AGMAbwBsAG8AcgA9ACIAYQB1AHQAbwAiACAALwA+AA=="));
			writer.WriteLine(StringDecoder.io("PAB3ADoAYgBvAHQAdABvAG0AIAB3ADoAdgBhAGwAPQAiAG4AbwBuAGUAIgAgAHcAOgBzAHoAPQAiADAAIgAgAHcAOgBzAHAAYQBjAGUAPQAiADAAIgAgAHcAOgBjAG8AbABvAHIAPQAiAGEAdQB0AG8AIgAgAC8APgA="));
			writer.WriteLine(StringDecoder.io("PAB3ADoAcgBpAGcAaAB0ACAAdwA6AHYAYQBsAD0AIgBuAG8AbgBlACIAIAB3ADoAcwB6AD0AIgAwACIAIAB3ADoAcwBwAGEAYwBlAD0AIgAwACIAIAB3ADoAYwBvAGwAbwByAD0AIgBhAHUAdABvACIAIAAvAD4A"));
			writer.WriteLine(StringDecoder.io("PAB3ADoAaQBuAHMAaQBkAGUASAAgAHcAOgB2AGEAbAA9ACIAbgBvAG4AZQAiACAAdwA6AHMAegA9ACIAMAAiACAAdwA6AHMAcABhAGMAZQA9ACIAMAAiACAAdwA6AGMAbwBsAG8AcgA9ACIAYQB1AHQAbwAiACAALwA+AA=="));
			writer.WriteLine(StringDecoder.io("PAB3ADoAaQBuAHMAaQBkAGUAVgAgAHcAOgB2AGEAbAA9ACIAbgBvAG4AZQAiACAAdwA6AHMAegA9ACIAMAAiACAAdwA6AHMAcABhAGMAZQA9ACIAMAAiACAAdwA6AGMAbwBsAG8AcgA9ACIAYQB1AHQAbwAiACAALwA+AA=="));
			writer.WriteLine(StringDecoder.io("PAAvAHcAOgB0AGIAbABCAG8AcgBkAGUAcgBzAD4A"));
			writer.WriteLine(StringDecoder.io("PAAvAHcAOgB0AGIAbABQAHIAPgA="));
		}
		#endregion //TableProperties (Part 4)

		#region DrawImage (Part 5)
		/// <summary>
		/// Emits one inline picture for a table cell. It takes the next imageCount, registers the
		/// entry at imageCount + 10 through ao9OVhfpg and writes the item's data to a new file in
		/// the export directory.
		/// </summary>
		private void DrawImage(ReportItem item, System.IO.StreamWriter writer)
		{
			imageCount++;
			// Each picture gets its own ImageEntry, named around the current imageCount.
			ImageEntry image = new ImageEntry(StringDecoder.io("") + imageCount.ToString() + StringDecoder.io(""));
			ao9OVhfpg(imageCount + 10, image);
			// The file name is built from imageCount, and FileMode.Create replaces any older file
			// with the same name.
			using (System.IO.FileStream file = new System.IO.FileStream(ooExport.vGQw66xyQ() + StringDecoder.io("") + imageCount.ToString() + StringDecoder.io(""), System.IO.FileMode.Create))
				file.Write(item.pf().ToArray(), 0, (int)item.pf().Length);

			// Converts the item's size to EMUs at 360000 per centimetre and 37.8 pixels per
			// centimetre. A value of 100 becomes 100 * 360000 / 37.8 = 952380.95, truncated to
			// 952380.
			long cx = (long)(item.pb() * 360000 / 37.8f);
			long cy = (long)(item.Y0lYcA3HU() * 360000 / 37.8f);

			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io("PAB3ADoAZAByAGEAdwBpAG4AZwA+AA=="));
			writer.WriteLine(StringDecoder.io("PAB3AHAAOgBpAG4AbABpAG4AZQAgAGQAaQBzAHQAVAA9ACIAMAAiACAAZABpAHMAdABCAD0AIgAwACIAIABkAGkAcwB0AEwAPQAiADAAIgAgAGQAaQBzAHQAUgA9ACIAMAAiAD4A"));
			// The same cx and cy go here and into the transform further down, so the two extents
			// agree.
			writer.WriteLine(StringDecoder.io("PAB3AHAAOgBlAHgAdABlAG4AdAAgAGMAeAA9AA==") + tNY5paIWW(cx) + StringDecoder.io("IABjAHkAPQA=") + tNY5paIWW(cy) + StringDecoder.io("IAAvAD4A"));
			// imageCount serves as both id and name, and it differs for every picture this writer
			// makes.
			writer.WriteLine(StringDecoder.io("PAB3AHAAOgBkAG8AYwBQAHIAIABpAGQAPQA=") + tNY5paIWW(imageCount) + StringDecoder.io("IABuAGEAbQBlAD0A") + tNY5paIWW(imageCount) + StringDecoder.io("IABkAGUAcwBjAHIAPQAiAEEAdQB0AG8AZwBlAG4AZQByAGEAdABlAGQAIgAgAC8APgA="));
			writer.WriteLine(StringDecoder.io("PAB3AHAAOgBjAE4AdgBHAHIAYQBwAGgAaQBjAEYAcgBhAG0AZQBQAHIAPgA="));
			writer.WriteLine(StringDecoder.io("PABhADoAZwByAGEAcABoAGkAYwBGAHIAYQBtAGUATABvAGMAawBzACAAeABtAGwAbgBzADoAYQA9ACIAaAB0AHQAcAA6AC8ALwBzAGMAaABlAG0AYQBzAC4AbwBwAGUAbgB4AG0AbABmAG8AcgBtAGEAdABzAC4AbwByAGcALwBkAHIAYQB3AGkAbgBnAG0AbAAvADIAMAAwADYALwBtAGEAaQBuACIAIABuAG8AQwBoAGEAbgBnAGUAQQBzAHAAZQBjAHQAPQAiADEAIgAgAC8APgA="));
			writer.WriteLine(StringDecoder.io("PAAvAHcAcAA6AGMATgB2AEcAcgBhAHAAaABpAGMARgByAGEAbQBlAFAAcgA+AA=="));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io("") + tNY5paIWW(imageCount) + StringDecoder.io("IABuAGEAbQBlAD0A") + tNY5paIWW(imageCount) + StringDecoder.io("IAAvAD4A"));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io("PAAvAHAAaQBjADoAbgB2AFAAaQBjAFAAcgA+AA=="));
			// Refers to the picture by the name that the ImageEntry reports through jsj2cE8HF.
			writer.WriteLine(StringDecoder.io("") + F3tKdbHXn(image.jsj2cE8HF()) + StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io("PABhADoAeABmAHIAbQA+ADwAYQA6AG8AZgBmACAAeAA9ACIAMAAiACAAeQA9ACIAMAAiACAALwA+ADwAYQA6AGUAeAB0ACAAYwB4AD0A") + tNY5paIWW(cx) + StringDecoder.io("IABjAHkAPQA=") + tNY5paIWW(cy) + StringDecoder.io("IAAvAD4APAAvAGEAOgB4AGYAcgBtAD4A"));
			writer.WriteLine(StringDecoder.io("PABhADoAcAByAHMAdABHAGUAbwBtACAAcAByAHMAdAA9ACIAcgBlAGMAdAAiAD4APABhADoAYQB2AEwAcwB0ACAALwA+ADwALwBhADoAcAByAHMAdABHAGUAbwBtAD4A"));
			writer.WriteLine(StringDecoder.io("PAAvAHAAaQBjADoAcwBwAFAAcgA+AA=="));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io(""));
		}
		#endregion //DrawImage (Part 5)

		#region DrawTextBox (Part 6)
		/// <summary>
		/// Writes a cell's text as paragraphs straight to writer. TextLayout breaks the text into
		/// lines using the item's font, bounds and alignment, and each line becomes one paragraph
		/// built in sb.
		/// </summary>
		private void DrawTextBox(ReportItem item, System.IO.StreamWriter writer)
		{
			// The font size is multiplied by 96 / AppFonts.LJimf5pqB() before layout, and this
			// scaled size is also the one doubled for each paragraph below.
			float scale = 96 / AppFonts.LJimf5pqB();
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
			using (System.Drawing.Font font = new System.Drawing.Font(item.LsRty63bi().Tm9665qcA().Name, item.LsRty63bi().Tm9665qcA().Size * scale, item.LsRty63bi().Tm9665qcA().Style))
			using (FastReport.GraphicCache cache = new FastReport.GraphicCache())
			{
				// The bounds come from four item accessors; width and height use the same two
				// calls DrawImage uses for cx and cy.
				System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(item.caA9v806f(), item.bsmGAPKpl(), item.pb(), item.Y0lYcA3HU());
				// Center maps to Center, Right maps to Far, and any other value, Justify included,
				// maps to Near.
				System.Drawing.StringAlignment horzAlign = System.Drawing.StringAlignment.Near;
				if (item.LsRty63bi().yrExrEG5R() == FastReport.HorzAlign.Center)
					horzAlign = System.Drawing.StringAlignment.Center;
				else if (item.LsRty63bi().yrExrEG5R() == FastReport.HorzAlign.Right)
					horzAlign = System.Drawing.StringAlignment.Far;
				System.Drawing.StringAlignment vertAlign = System.Drawing.StringAlignment.Near;
				if (item.LsRty63bi().O83439XQ4() == FastReport.VertAlign.Center)
					vertAlign = System.Drawing.StringAlignment.Center;
				else if (item.LsRty63bi().O83439XQ4() == FastReport.VertAlign.Bottom)
					vertAlign = System.Drawing.StringAlignment.Far;
				System.Drawing.StringFormatFlags flags = (System.Drawing.StringFormatFlags)0;
				// The right-to-left flag is set only when the style's vGQw66xyQ() returns true.
				if (item.LsRty63bi().vGQw66xyQ())
					flags |= System.Drawing.StringFormatFlags.DirectionRightToLeft;
				System.Drawing.StringFormat format = cache.GetStringFormat(horzAlign, vertAlign, System.Drawing.StringTrimming.Word, flags, item.LsRty63bi().bjb(), item.LsRty63bi().bjb());
				System.Drawing.Brush brush = cache.GetBrush(item.LsRty63bi().i1FyfmSDo());
				// Justify is passed to TextLayout as a separate flag, because horzAlign above
				// treats it as Near.
				TextLayout layout = new TextLayout(item.oz(), graphics, font, brush, bounds, format, item.LsRty63bi().yrExrEG5R(),
					item.LsRty63bi().O83439XQ4(), item.LsRty63bi().Tm9665qcA().Height, item.LsRty63bi().f4sA9YwAN(), 1, item.LsRty63bi().yrExrEG5R() == FastReport.HorzAlign.Justify, true, item.aBbON5eMc(), true);

				foreach (TextLayout.TextLine line in layout.GtvZiCVgv())
				{
					// Left and Justify get their own text, Right and Center get their cases' text,
					// and any other alignment leaves the value empty.
					string justification = "";
					switch (item.LsRty63bi().yrExrEG5R())
					{
						case FastReport.HorzAlign.Left:
							justification = StringDecoder.io("bABlAGYAdAA=");
							break;
						case FastReport.HorzAlign.Right:
							justification = StringDecoder.io("");
							break;
						case FastReport.HorzAlign.Center:
							justification = StringDecoder.io("");
							break;
						case FastReport.HorzAlign.Justify:
							justification = StringDecoder.io("YgBvAHQAaAA=");
							break;
					}
					// Doubled and truncated: 10.5 gives 21 and 10.25 gives 20.
					long size = (long)(font.Size * 2);

					sb.AppendLine(StringDecoder.io("PAB3ADoAcAA+ADwAdwA6AHAAUAByAD4APAB3ADoAagBjACAAdwA6AHYAYQBsAD0A") + F3tKdbHXn(justification) + StringDecoder.io("IAAvAD4APAB3ADoAcwBwAGEAYwBpAG4AZwAgAHcAOgBhAGYAdABlAHIAPQAiADAAIgAgAHcAOgBsAGkAbgBlAD0AIgAyADQAMAAiACAAdwA6AGwAaQBuAGUAUgB1AGwAZQA9ACIAYQB1AHQAbwAiACAALwA+ADwAdwA6AHIAUAByAD4AIAA8AHcAOgBzAHoAIAB3ADoAdgBhAGwAPQA=") + tNY5paIWW(size) + StringDecoder.io("IAAvAD4APAB3ADoAcwB6AEMAcwAgAHcAOgB2AGEAbAA9AA==") + tNY5paIWW(size) + StringDecoder.io(""));
					// When KgKUe5ECP() is true, every glyph is written as its own run in its own
					// font and colour, each followed by an extra run. Otherwise the runs of the
					// line are joined and written once in the cell font and text colour.
					if (layout.KgKUe5ECP())
					{
						foreach (TextLayout.TextRun run in line.arl())
							foreach (TextLayout.TextSpan span in run.YltbLd9GB())
								foreach (TextLayout.TextGlyph glyph in span.arr())
								{
									// Each glyph font is disposed as soon as its run has been
									// appended.
									using (System.Drawing.Font glyphFont = glyph.GetFont())
										DrawText(glyphFont, glyph.RMKOMA6s1().h9q7RnuBx(), glyph.YltbLd9GB(), true);
								}
					}
					else
					{
						// The separator goes in front of every run, the first one included, so the
						// joined text starts with it.
						string text = "";
						foreach (TextLayout.TextRun run in line.arl())
							text += StringDecoder.io("IAA=") + run.RMKOMA6s1();
						DrawText(font, item.LsRty63bi().i1FyfmSDo(), text, false);
					}
					// Writes the paragraph with its closing text, then starts a new builder so the
					// next line begins empty.
					writer.WriteLine(sb.ToString() + StringDecoder.io("")); // Paragraph
					sb = new System.Text.StringBuilder();
				}
				// When there are no lines at all, a single fallback line is written so the cell
				// still gets output.
				if (layout.GtvZiCVgv().Count == 0)
					writer.WriteLine(StringDecoder.io(""));
			}
		}
		#endregion //DrawTextBox (Part 6)

		#region OOBorderStyle (Part 7)
		/// <summary>
		/// Maps a border line style to quoted text. Styles not listed give an empty string, so no
		/// style value is added for them.
		/// </summary>
		private string OOBorderStyle(FastReport.BorderLine line)
		{
			switch (line.Style)
			{
				case FastReport.LineStyle.Solid: return F3tKdbHXn(StringDecoder.io(""));
				case FastReport.LineStyle.Double: return F3tKdbHXn(StringDecoder.io("ZABvAHUAYgBsAGUA"));
				case FastReport.LineStyle.Dot: return F3tKdbHXn(StringDecoder.io(""));
				case FastReport.LineStyle.Dash: return F3tKdbHXn(StringDecoder.io("ZABhAHMAaAA="));
				case FastReport.LineStyle.DashDot: return F3tKdbHXn(StringDecoder.io("ZABvAHQARABhAHMAaAA="));
				case FastReport.LineStyle.DashDotDot: return F3tKdbHXn(StringDecoder.io("ZABhAHMAaABEAG8AdABEAG8AdAA="));
				default: return "";
			}
		}
		#endregion //OOBorderStyle (Part 7)

		#region VertAlignToString (Part 8)
		/// <summary>
		/// Top, Center and Bottom each map to quoted text; any other value gives an empty string.
		/// </summary>
		private string VertAlignToString(FastReport.VertAlign align)
		{
			switch (align)
			{
				case FastReport.VertAlign.Top: return F3tKdbHXn(StringDecoder.io("dABvAHAA"));
				case FastReport.VertAlign.Center: return F3tKdbHXn(StringDecoder.io(""));
				case FastReport.VertAlign.Bottom: return F3tKdbHXn(StringDecoder.io(""));
				default: return "";
			}
		}
		#endregion //VertAlignToString (Part 8)

		#region RotationToString (Part 9)
		/// <summary>
		/// Only 90 and 270 get vertical directions; any other angle, such as 180 or 45, falls to
		/// the default. WriteTableCell calls this only when the angle is non-zero.
		/// </summary>
		private string RotationToString(ReportItem item)
		{
			switch (item.LsRty63bi().f4sA9YwAN())
			{
				case 90: return F3tKdbHXn(StringDecoder.io("dABiAFIAbABWAA==")); // tbRlV
				case 270: return F3tKdbHXn(StringDecoder.io("dABiAEwAcgBWAA=="));// tbLrV
				default: return F3tKdbHXn(StringDecoder.io("bAByAFQAYgA=")); // lrTb
			}
		}
		#endregion //RotationToString (Part 9)

		#region TableCell (Part 10)
		/// <summary>
		/// Writes one table cell with its properties and content. item is null for a grid position
		/// with no report item, and then only the width argument is used.
		/// </summary>
		private void WriteTableCell(ReportItem item, int width, int colSpan, int rowSpan, System.IO.StreamWriter writer)
		{
			writer.WriteLine(StringDecoder.io(""));
			writer.WriteLine(StringDecoder.io("PAB3ADoAdABjAFAAcgA+AA==")); // <w:tcPr>
			// A real item's width is its own value times 15, pixels to twips at 96 DPI, so 50
			// becomes 750. The width argument, already in twips, is used only for empty positions.
			if (item != null)
				writer.WriteLine(StringDecoder.io("PAB3ADoAdABjAFcAIAB3ADoAdwA9AA==") + ra(item.pb() * 15) + StringDecoder.io("IAB3ADoAdAB5AHAAZQA9ACIAZAB4AGEAIgAgAC8APgA=")); // Cell width
			else
				writer.WriteLine(StringDecoder.io("PAB3ADoAdABjAFcAIAB3ADoAdwA9AA==") + tNY5paIWW(width) + StringDecoder.io("IAB3ADoAdAB5AHAAZQA9ACIAZAB4AGEAIgAgAC8APgA=")); // Cell width
			// A colSpan of 0 or 1 writes no span, so empty positions never span.
			if (colSpan > 1) // Columns merged
				writer.WriteLine(StringDecoder.io("PAB3ADoAZwByAGkAZABTAHAAYQBuACAAdwA6AHYAYQBsAD0A") + tNY5paIWW(colSpan) + StringDecoder.io("IAAvAD4A"));
			if (item != null)
			{
				// Table Cell Border
				FastReport.Border border = item.LsRty63bi().caA9v806f();
				// Only the sides set in border.Lines get an element, and each side carries its own
				// style, width and colour.
				writer.WriteLine(StringDecoder.io("PAB3ADoAdABjAEIAbwByAGQAZQByAHMAPgA="));
				// Each side's width is multiplied by 8 before ra, so a width of 1 becomes 8 and
				// 0.5 becomes 4.
				if ((border.Lines & FastReport.BorderLines.Top) != 0)
					writer.WriteLine(StringDecoder.io("PAB3ADoAdABvAHAAIAB3ADoAdgBhAGwAPQA=") + OOBorderStyle(border.TopLine)
						+ StringDecoder.io("dwA6AHMAegA9AA==") + ra(8 * border.TopLine.Width)
						+ StringDecoder.io("IAB3ADoAcwBwAGEAYwBlAD0AIgAwACIAIAB3ADoAYwBvAGwAbwByAD0A") + QuotedColor(border.TopLine.Color)
						+ StringDecoder.io("IAAvAD4A"));
				if ((border.Lines & FastReport.BorderLines.Left) != 0)
					writer.WriteLine(StringDecoder.io("PAB3ADoAbABlAGYAdAAgAHcAOgB2AGEAbAA9AA==") + OOBorderStyle(border.LeftLine)
						+ StringDecoder.io("dwA6AHMAegA9AA==") + ra(8 * border.LeftLine.Width)
						+ StringDecoder.io("IAB3ADoAcwBwAGEAYwBlAD0AIgAwACIAIAB3ADoAYwBvAGwAbwByAD0A") + QuotedColor(border.LeftLine.Color)
						+ StringDecoder.io("IAAvAD4A"));
				if ((border.Lines & FastReport.BorderLines.Bottom) != 0)
					writer.WriteLine(StringDecoder.io("") + OOBorderStyle(border.BottomLine)
						+ StringDecoder.io("dwA6AHMAegA9AA==") + ra(8 * border.BottomLine.Width)
						+ StringDecoder.io("IAB3ADoAcwBwAGEAYwBlAD0AIgAwACIAIAB3ADoAYwBvAGwAbwByAD0A") + QuotedColor(border.BottomLine.Color)
						+ StringDecoder.io("IAAvAD4A"));
				if ((border.Lines & FastReport.BorderLines.Right) != 0)
					writer.WriteLine(StringDecoder.io("PAB3ADoAcgBpAGcAaAB0ACAAdwA6AHYAYQBsAD0A") + OOBorderStyle(border.RightLine)
						+ StringDecoder.io("dwA6AHMAegA9AA==") + ra(8 * border.RightLine.Width)
						+ StringDecoder.io("IAB3ADoAcwBwAGEAYwBlAD0AIgAwACIAIAB3ADoAYwBvAGwAbwByAD0A") + QuotedColor(border.RightLine.Color)
						+ StringDecoder.io("IAAvAD4A"));
				writer.WriteLine(StringDecoder.io("")); // End Table Cell Border

				// Merge Table Cells
				if (rowSpan > 1)
				{
					// The branch taken depends on whether pe() returns zero. slvRHlTqA then
					// receives pe() plus one, and the content check at the end of this method
					// reads pe() again.
					if (item.pe() == 0)
						writer.WriteLine(StringDecoder.io("PAB3ADoAdgBNAGUAcgBnAGUAIAB3ADoAdgBhAGwAPQAiAHIAZQBzAHQAYQByAHQAIgAgAC8APgA="));
					else
						writer.WriteLine(StringDecoder.io("PAB3ADoAdgBNAGUAcgBnAGUAIAAvAD4A"));
					item.slvRHlTqA(item.pe() + 1);
				}

				// Shading
				string textColor = QuotedColor(item.LsRty63bi().i1FyfmSDo());
				if (item.LsRty63bi().aUmqGRLA9() is FastReport.SolidFill)
				{
					FastReport.SolidFill solidFill = item.LsRty63bi().aUmqGRLA9() as FastReport.SolidFill;
					// Each shading element gets the text colour first and the fill colour after
					// it.
					writer.WriteLine(StringDecoder.io("PAB3ADoAcwBoAGQAIAB3ADoAdgBhAGwAPQAiAGMAbABlAGEAcgAiACAAdwA6AGMAbwBsAG8AcgA9AA==") + textColor + StringDecoder.io("") + QuotedColor(solidFill.Color) + StringDecoder.io("IAAvAD4A"));
				}
				else if (item.LsRty63bi().aUmqGRLA9() is FastReport.GlassFill)
				{
					FastReport.GlassFill glassFill = item.LsRty63bi().aUmqGRLA9() as FastReport.GlassFill;
					writer.WriteLine(StringDecoder.io("PAB3ADoAcwBoAGQAIAB3ADoAdgBhAGwAPQAiAGMAbABlAGEAcgAiACAAdwA6AGMAbwBsAG8AcgA9AA==") + textColor + StringDecoder.io("") + QuotedColor(glassFill.Color) + StringDecoder.io("IAAvAD4A"));
				}
				else if (item.LsRty63bi().aUmqGRLA9() is FastReport.LinearGradientFill)
				{
					// A gradient fill is reduced to its start colour. Fill types other than these
					// three write no shading.
					FastReport.LinearGradientFill gradientFill = item.LsRty63bi().aUmqGRLA9() as FastReport.LinearGradientFill;
					System.Drawing.Color startColor = gradientFill.StartColor;
					writer.WriteLine(StringDecoder.io("PAB3ADoAcwBoAGQAIAB3ADoAdgBhAGwAPQAiAGMAbABlAGEAcgAiACAAdwA6AGMAbwBsAG8AcgA9AA==") + textColor + StringDecoder.io("") + QuotedColor(startColor) + StringDecoder.io("IAAvAD4A"));
				}

				// Vertical Alignment
				writer.WriteLine(StringDecoder.io("PAB3ADoAdgBBAGwAaQBnAG4AIAB3ADoAdgBhAGwAPQA=") + VertAlignToString(item.LsRty63bi().O83439XQ4()) + StringDecoder.io("IAAvAD4A"));

				// Text direction
				if (item.LsRty63bi().f4sA9YwAN() != 0)
				{
					// An angle of 0 writes no direction element at all.
					writer.WriteLine(StringDecoder.io("") + RotationToString(item) + StringDecoder.io("IAAvAD4A"));
				}
			}
			writer.WriteLine(StringDecoder.io("PAAvAHcAOgB0AGMAUAByAD4A")); // </w:tcPr>
			// Content is drawn only for a real item whose pe() is below 2, and aUmqGRLA9() chooses
			// text over picture. Every other case writes a fixed line instead.
			if (item != null && item.pe() < 2)
			{
				if (item.aUmqGRLA9())
					DrawTextBox(item, writer);
				else
					DrawImage(item, writer);
			}
			else
				writer.WriteLine(StringDecoder.io(""));
			// Closes the cell after its content or the fallback line.
			writer.WriteLine(StringDecoder.io(""));
		}
		#endregion //TableCell (Part 10)

		#region TableRow (Part 11)
		/// <summary>
		/// Writes one row: the height from two adjacent row edges, then cells across the column
		/// edges, skipping the columns that a spanning cell covers.
		/// </summary>
		private void WriteTableRow(ReportTableData table, int row, System.IO.StreamWriter writer)
		{
			writer.WriteLine(StringDecoder.io("PAB3ADoAdAByAD4A")); // <tr (Table Row)>
			writer.WriteLine(StringDecoder.io("PAB3ADoAdAByAFAAcgA+AA=="));
			{
				// The row height is the gap between edges row and row + 1 times 15, so edges 20
				// and 40 give 300.
				float height = (table.M8juhfFvg(row + 1) - table.M8juhfFvg(row)) * 15;
				writer.WriteLine(StringDecoder.io("PAB3ADoAdAByAEgAZQBpAGcAaAB0ACAAdwA6AGgAUgB1AGwAZQA9ACIAZQB4AGEAYwB0ACIAIAB3ADoAdgBhAGwAPQA=") + ra(height) + StringDecoder.io("IAAvAD4A"));
			}
			writer.WriteLine(StringDecoder.io("PAAvAHcAOgB0AHIAUAByAD4A"));
			int cellColumn, cellRow, colSpan, rowSpan;
			// n edges bound n - 1 columns. column advances inside the loop body rather than in the
			// loop header.
			for (int column = 0; column < table.GetColumnEdgeCount() - 1; )
			{
				ReportItem cell = null;
				// Math.Round uses round-half-to-even, so 754.5 becomes 754 and 755.5 becomes 756.
				int width = (int)System.Math.Round((table.mq2fAqWGe(column + 1) - table.mq2fAqWGe(column)) * 15, 0);
				// A result of -1 means no item sits at this column and row, so an empty cell is
				// written.
				int index = table.n837Qx9eq(column, row);
				if (index != -1)
				{
					table.Y0lYcA3HU(index, out cellColumn, out cellRow, out colSpan, out rowSpan);
					cell = table.i1FyfmSDo(index);
					WriteTableCell(cell, width, colSpan, rowSpan, writer);
					// Jumping by colSpan keeps the columns covered by a merged cell from getting
					// cells of their own; a span of 3 starting at column 1 moves on to column 4.
					column += colSpan;
				}
				else
				{
					// An empty position passes spans of 0, so it gets neither a span nor a merge.
					WriteTableCell(null, width, 0, 0, writer);
					column++;
				}
			}
			writer.WriteLine(StringDecoder.io(""));
		}
		#endregion //TableRow (Part 11)

		#region CellsWidth (Part 12)
		/// <summary>
		/// Writes one grid entry per pair of adjacent column edges, so the grid has as many entries
		/// as the columns WriteTableRow walks.
		/// </summary>
		private void WriteTableGrid(ReportTableData table, System.IO.StreamWriter writer)
		{
			writer.WriteLine(StringDecoder.io(""));
			// Starting at 1 lets each step subtract the previous edge.
			for (int column = 1; column < table.GetColumnEdgeCount(); column++)
			{
				// Uses the same twips conversion and rounding as the cell widths in WriteTableRow,
				// so grid and cells match: edges 0 and 40 give 600.
				float width = (table.mq2fAqWGe(column) - table.mq2fAqWGe(column - 1)) * 15;
				width = (float)System.Math.Round(width, 0);
				string widthText = NumberFormatter.n2tK2CbW9(width);
				writer.WriteLine(StringDecoder.io("") + F3tKdbHXn(widthText) + StringDecoder.io("IAAvAD4A"));
			}
			writer.WriteLine(StringDecoder.io("PAAvAHcAOgB0AGIAbABHAHIAaQBkAD4A")); // </w:tblGrid >
		}
		#endregion //CellsWidth (Part 12)

		/// <summary>
		/// Adds a line to sb as is, with no escaping, so the text must already be in the form the
		/// output needs.
		/// </summary>
		internal void AppendRaw(string text)
		{
			sb.AppendLine(text);
		}

		#region SaveDocument (Part 14)
		/// <summary>
		/// Creates the part file and writes it in one of two modes. With a table, it writes the
		/// header, table properties, grid and each row from the ReportTableData. Without one, it
		/// writes the header, fixed shape type definitions and the buffered sb contents. Both modes
		/// end with a page section built from the export's page size and margins.
		/// </summary>
		internal void ExportDocument(FastReport.Export.OoXML.Word2007Export wordExport, ReportTableData table)
		{
			// The file is created in wordExport.vGQw66xyQ() under FileName, and FileMode.Create
			// replaces an existing file.
			using (System.IO.FileStream file = new System.IO.FileStream(wordExport.vGQw66xyQ() + StringDecoder.io("LwA=") + FileName, System.IO.FileMode.Create))
			using (System.IO.StreamWriter writer = new System.IO.StreamWriter(file))
			{
				// Table mode writes rows straight to writer and does not write sb as a whole.
				if (table != null)
				{
					writer.WriteLine(StringDecoder.io("PAA/AHgAbQBsACAAdgBlAHIAcwBpAG8AbgA9ACIAMQAuADAAIgAgAGUAbgBjAG8AZABpAG4AZwA9ACIAVQBUAEYALQA4ACIAIABzAHQAYQBuAGQAYQBsAG8AbgBlAD0AIgB5AGUAcwAiAD8APgA=")); // xml
					writer.WriteLine(StringDecoder.io("PAB3ADoAZABvAGMAdQBtAGUAbgB0ACAAeABtAGwAbgBzADoAdgBlAD0AIgBoAHQAdABwADoALwAvAHMAYwBoAGUAbQBhAHMALgBvAHAAZQBuAHgAbQBsAGYAbwByAG0AYQB0AHMALgBvAHIAZwAvAG0AYQByAGsAdQBwAC0AYwBvAG0AcABhAHQAaQBiAGkAbABpAHQAeQAvADIAMAAwADYAIgAgAHgAbQBsAG4AcwA6AG8APQAiAHUAcgBuADoAcwBjAGgAZQBtAGEAcwAtAG0AaQBjAHIAbwBzAG8AZgB0AC0AYwBvAG0AOgBvAGYAZgBpAGMAZQA6AG8AZgBmAGkAYwBlACIAIAB4AG0AbABuAHMAOgByAD0AIgBoAHQAdABwADoALwAvAHMAYwBoAGUAbQBhAHMALgBvAHAAZQBuAHgAbQBsAGYAbwByAG0AYQB0AHMALgBvAHIAZwAvAG8AZgBmAGkAYwBlAEQAbwBjAHUAbQBlAG4AdAAvADIAMAAwADYALwByAGUAbABhAHQAaQBvAG4AcwBoAGkAcABzACIAIAB4AG0AbABuAHMAOgBtAD0AIgBoAHQAdABwADoALwAvAHMAYwBoAGUAbQBhAHMALgBvAHAAZQBuAHgAbQBsAGYAbwByAG0AYQB0AHMALgBvAHIAZwAvAG8AZgBmAGkAYwBlAEQAbwBjAHUAbQBlAG4AdAAvADIAMAAwADYALwBtAGEAdABoACIAIAB4AG0AbABuAHMAOgB2AD0AIgB1AHIAbgA6AHMAYwBoAGUAbQBhAHMALQBtAGkAYwByAG8AcwBvAGYAdAAtAGMAbwBtADoAdgBtAGwAIgAgAHgAbQBsAG4AcwA6AHcAcAA9ACIAaAB0AHQAcAA6AC8ALwBzAGMAaABlAG0AYQBzAC4AbwBwAGUAbgB4AG0AbABmAG8AcgBtAGEAdABzAC4AbwByAGcALwBkAHIAYQB3AGkAbgBnAG0AbAAvADIAMAAwADYALwB3AG8AcgBkAHAAcgBvAGMAZQBzAHMAaQBuAGcARAByAGEAdwBpAG4AZwAiACAAeABtAGwAbgBzADoAdwAxADAAPQAiAHUAcgBuADoAcwBjAGgAZQBtAGEAcwAtAG0AaQBjAHIAbwBzAG8AZgB0AC0AYwBvAG0AOgBvAGYAZgBpAGMAZQA6AHcAbwByAGQAIgAgAHgAbQBsAG4AcwA6AHcAPQAiAGgAdAB0AHAAOgAvAC8AcwBjAGgAZQBtAGEAcwAuAG8AcABlAG4AeABtAGwAZgBvAHIAbQBhAHQAcwAuAG8AcgBnAC8AdwBvAHIAZABwAHIAbwBjAGUAcwBzAGkAbgBnAG0AbAAvADIAMAAwADYALwBtAGEAaQBuACIAIAB4AG0AbABuAHMAOgB3AG4AZQA9ACIAaAB0AHQAcAA6AC8ALwBzAGMAaABlAG0AYQBzAC4AbQBpAGMAcgBvAHMAbwBmAHQALgBjAG8AbQAvAG8AZgBmAGkAYwBlAC8AdwBvAHIAZAAvADIAMAAwADYALwB3AG8AcgBkAG0AbAAiAD4A"));
					writer.WriteLine(StringDecoder.io("PAB3ADoAYgBvAGQAeQA+AA=="));

					writer.WriteLine(StringDecoder.io(""));

					// Properties, then grid, then rows: this is the order in which the three
					// pieces are written.
					WriteTableProperties(writer);

					WriteTableGrid(table, writer); // Cell size

					// Writes one row fewer than the number of row edges, matching the column edge
					// rule used for the grid.
					for (int row = 0; row < table.GetRowEdgeCount() - 1; row++)
						WriteTableRow(table, row, writer);

					writer.WriteLine(StringDecoder.io("PAAvAHcAOgB0AGIAbAA+AA=="));
					writer.WriteLine(StringDecoder.io(""));
				}
				else
				{
					// Content appended by ExportPage, AppendRaw, WriteTextParagraph or
					// EndParagraph is written out as a whole only in this branch.
					writer.WriteLine(StringDecoder.io("PAA/AHgAbQBsACAAdgBlAHIAcwBpAG8AbgA9ACIAMQAuADAAIgAgAGUAbgBjAG8AZABpAG4AZwA9ACIAVQBUAEYALQA4ACIAIABzAHQAYQBuAGQAYQBsAG8AbgBlAD0AIgB5AGUAcwAiAD8APgA=")); // xml
					writer.WriteLine(StringDecoder.io("PAB3ADoAZABvAGMAdQBtAGUAbgB0ACAAeABtAGwAbgBzADoAdgBlAD0AIgBoAHQAdABwADoALwAvAHMAYwBoAGUAbQBhAHMALgBvAHAAZQBuAHgAbQBsAGYAbwByAG0AYQB0AHMALgBvAHIAZwAvAG0AYQByAGsAdQBwAC0AYwBvAG0AcABhAHQAaQBiAGkAbABpAHQAeQAvADIAMAAwADYAIgAgAHgAbQBsAG4AcwA6AG8APQAiAHUAcgBuADoAcwBjAGgAZQBtAGEAcwAtAG0AaQBjAHIAbwBzAG8AZgB0AC0AYwBvAG0AOgBvAGYAZgBpAGMAZQA6AG8AZgBmAGkAYwBlACIAIAB4AG0AbABuAHMAOgByAD0AIgBoAHQAdABwADoALwAvAHMAYwBoAGUAbQBhAHMALgBvAHAAZQBuAHgAbQBsAGYAbwByAG0AYQB0AHMALgBvAHIAZwAvAG8AZgBmAGkAYwBlAEQAbwBjAHUAbQBlAG4AdAAvADIAMAAwADYALwByAGUAbABhAHQAaQBvAG4AcwBoAGkAcABzACIAIAB4AG0AbABuAHMAOgBtAD0AIgBoAHQAdABwADoALwAvAHMAYwBoAGUAbQBhAHMALgBvAHAAZQBuAHgAbQBsAGYAbwByAG0AYQB0AHMALgBvAHIAZwAvAG8AZgBmAGkAYwBlAEQAbwBjAHUAbQBlAG4AdAAvADIAMAAwADYALwBtAGEAdABoACIAIAB4AG0AbABuAHMAOgB2AD0AIgB1AHIAbgA6AHMAYwBoAGUAbQBhAHMALQBtAGkAYwByAG8AcwBvAGYAdAAtAGMAbwBtADoAdgBtAGwAIgAgAHgAbQBsAG4AcwA6AHcAcAA9ACIAaAB0AHQAcAA6AC8ALwBzAGMAaABlAG0AYQBzAC4AbwBwAGUAbgB4AG0AbABmAG8AcgBtAGEAdABzAC4AbwByAGcALwBkAHIAYQB3AGkAbgBnAG0AbAAvADIAMAAwADYALwB3AG8AcgBkAHAAcgBvAGMAZQBzAHMAaQBuAGcARAByAGEAdwBpAG4AZwAiACAAeABtAGwAbgBzADoAdwAxADAAPQAiAHUAcgBuADoAcwBjAGgAZQBtAGEAcwAtAG0AaQBjAHIAbwBzAG8AZgB0AC0AYwBvAG0AOgBvAGYAZgBpAGMAZQA6AHcAbwByAGQAIgAgAHgAbQBsAG4AcwA6AHcAPQAiAGgAdAB0AHAAOgAvAC8AcwBjAGgAZQBtAGEAcwAuAG8AcABlAG4AeABtAGwAZgBvAHIAbQBhAHQAcwAuAG8AcgBnAC8AdwBvAHIAZABwAHIAbwBjAGUAcwBzAGkAbgBnAG0AbAAvADIAMAAwADYALwBtAGEAaQBuACIAIAB4AG0AbABuAHMAOgB3AG4AZQA9ACIAaAB0AHQAcAA6AC8ALwBzAGMAaABlAG0AYQBzAC4AbQBpAGMAcgBvAHMAbwBmAHQALgBjAG8AbQAvAG8AZgBmAGkAYwBlAC8AdwBvAHIAZAAvADIAMAAwADYALwB3AG8AcgBkAG0AbAAiAD4A"));
					writer.WriteLine(StringDecoder.io("PAB3ADoAYgBvAGQAeQA+AA=="));

					// Shape types
					writer.WriteLine(StringDecoder.io("PAB2ADoAcwBoAGEAcABlAHQAeQBwAGUAIABpAGQAPQAiAF8AeAAwADAAMAAwAF8AdAAzADIAIgAgAGMAbwBvAHIAZABzAGkAegBlAD0AIgAyADEANgAwADAALAAyADEANgAwADAAIgAgAG8AOgBzAHAAdAA9ACIAMwAyACIAIABvADoAbwBuAGUAZAA9ACIAdAAiACAAcABhAHQAaAA9ACIAbQAsAGwAMgAxADYAMAAwACwAMgAxADYAMAAwAGUAIgAgAGYAaQBsAGwAZQBkAD0AIgBmACIAPgA="));
					writer.WriteLine(StringDecoder.io("PAB2ADoAcABhAHQAaAAgAGEAcgByAG8AdwBvAGsAPQAiAHQAIgAgAGYAaQBsAGwAbwBrAD0AIgBmACIAIABvADoAYwBvAG4AbgBlAGMAdAB0AHkAcABlAD0AIgBuAG8AbgBlACIALwA+AA=="));
					writer.WriteLine(StringDecoder.io("PAAvAHYAOgBzAGgAYQBwAGUAdAB5AHAAZQA+AA=="));
					writer.WriteLine(StringDecoder.io("PAB2ADoAcwBoAGEAcABlAHQAeQBwAGUAIABpAGQAPQAiAF8AeAAwADAAMAAwAF8AdAA0ACIAIABjAG8AbwByAGQAcwBpAHoAZQA9ACIAMgAxADYAMAAwACwAMgAxADYAMAAwACIAIABvADoAcwBwAHQAPQAiADQAIgAgAHAAYQB0AGgAPQAiAG0AMQAwADgAMAAwACwAbAAsADEAMAA4ADAAMAAsADEAMAA4ADAAMAAsADIAMQA2ADAAMAAsADIAMQA2ADAAMAAsADEAMAA4ADAAMAB4AGUAIgA+AA=="));
					writer.WriteLine(StringDecoder.io("PAB2ADoAcwB0AHIAbwBrAGUAIABqAG8AaQBuAHMAdAB5AGwAZQA9ACIAbQBpAHQAZQByACIAIAAvAD4A"));
					writer.WriteLine(StringDecoder.io("PAB2ADoAcABhAHQAaAAgAGcAcgBhAGQAaQBlAG4AdABzAGgAYQBwAGUAbwBrAD0AIgB0ACIAIABvADoAYwBvAG4AbgBlAGMAdAB0AHkAcABlAD0AIgByAGUAYwB0ACIAIAB0AGUAeAB0AGIAbwB4AHIAZQBjAHQAPQAiADUANAAwADAALAA1ADQAMAAwACwAMQA2ADIAMAAwACwAMQA2ADIAMAAwACIAIAAvAD4A"));
					writer.WriteLine(StringDecoder.io("PAAvAHYAOgBzAGgAYQBwAGUAdAB5AHAAZQA+AA=="));
					writer.WriteLine(StringDecoder.io("PAB2ADoAcwBoAGEAcABlAHQAeQBwAGUAIABpAGQAPQAiAF8AeAAwADAAMAAwAF8AdAA1ACIAIABjAG8AbwByAGQAcwBpAHoAZQA9ACIAMgAxADYAMAAwACwAMgAxADYAMAAwACIAIABvADoAcwBwAHQAPQAiADUAIgAgAGEAZABqAD0AIgAxADAAOAAwADAAIgAgAHAAYQB0AGgAPQAiAG0AQAAwACwAbAAsADIAMQA2ADAAMAByADIAMQA2ADAAMAAsAHgAZQAiAD4A"));
					writer.WriteLine(StringDecoder.io("PAB2ADoAcwB0AHIAbwBrAGUAIABqAG8AaQBuAHMAdAB5AGwAZQA9ACIAbQBpAHQAZQByACIAIAAvAD4AIAA="));
					writer.WriteLine(StringDecoder.io(""));
					writer.WriteLine(StringDecoder.io("PAB2ADoAZgAgAGUAcQBuAD0AIgB2AGEAbAAgACMAMAAiACAALwA+AA=="));
					writer.WriteLine(StringDecoder.io("PAB2ADoAZgAgAGUAcQBuAD0AIgBwAHIAbwBkACAAIwAwACAAMQAgADIAIgAgAC8APgA="));
					writer.WriteLine(StringDecoder.io("PAB2ADoAZgAgAGUAcQBuAD0AIgBzAHUAbQAgAEAAMQAgADEAMAA4ADAAMAAgADAAIgAgAC8APgA="));
					writer.WriteLine(StringDecoder.io("PAAvAHYAOgBmAG8AcgBtAHUAbABhAHMAPgA="));
					writer.WriteLine(StringDecoder.io("PAB2ADoAcABhAHQAaAAgAGcAcgBhAGQAaQBlAG4AdABzAGgAYQBwAGUAbwBrAD0AIgB0ACIAIABvADoAYwBvAG4AbgBlAGMAdAB0AHkAcABlAD0AIgBjAHUAcwB0AG8AbQAiACAAbwA6AGMAbwBuAG4AZQBjAHQAbABvAGMAcwA9ACIAQAAwACwAMAA7AEAAMQAsADEAMAA4ADAAMAA7ADAALAAyADEANgAwADAAOwAxADAAOAAwADAALAAyADEANgAwADAAOwAyADEANgAwADAALAAyADEANgAwADAAOwBAADIALAAxADAAOAAwADAAIgAgAHQAZQB4AHQAYgBvAHgAcgBlAGMAdAA9ACIAMAAsADEAMAA4ADAAMAAsADEAMAA4ADAAMAAsADEAOAAwADAAMAA7ADUANAAwADAALAAxADAAOAAwADAALAAxADYAMgAwADAALAAxADgAMAAwADAAOwAxADAAOAAwADAALAAxADAAOAAwADAALAAyADEANgAwADAALAAxADgAMAAwADAAOwAwACwANwAyADAAMAAsADcAMgAwADAALAAyADEANgAwADAAOwA3ADIAMAAwACwANwAyADAAMAAsADEANAA0ADAAMAAsADIAMQA2ADAAMAA7ADEANAA0ADAAMAAsADcAMgAwADAALAAyADEANgAwADAALAAyADEANgAwADAAIgAgAC8APgA="));
					writer.WriteLine(StringDecoder.io("PAB2ADoAaABhAG4AZABsAGUAcwA+AA=="));
					writer.WriteLine(StringDecoder.io("PAB2ADoAaAAgAHAAbwBzAGkAdABpAG8AbgA9ACIAIwAwACwAdABvAHAATABlAGYAdAAiACAAeAByAGEAbgBnAGUAPQAiADAALAAyADEANgAwADAAIgAgAC8APgA="));
					writer.WriteLine(StringDecoder.io("PAAvAHYAOgBoAGEAbgBkAGwAZQBzAD4A"));
					writer.WriteLine(StringDecoder.io("PAAvAHYAOgBzAGgAYQBwAGUAdAB5AHAAZQA+AA=="));

					writer.WriteLine(StringDecoder.io("PAB3ADoAcAA+AA=="));

					// Everything the Draw methods appended goes into the body here at once.
					writer.WriteLine(sb.ToString());
					writer.WriteLine(StringDecoder.io(""));
				}

				writer.WriteLine(StringDecoder.io("PAB3ADoAcwBlAGMAdABQAHIAPgA=")); // Page section

				// Page size and margins
				long pageWidth = (long)(wordExport.OCgg0FMBo() * 567 + 4) / 10;
				// Each page measure becomes (long)(value * 567 + 4) / 10 with integer division.
				// 210 gives 119074 / 10 = 11907, and the +4 raises a result only when the
				// truncated product ends in 6 or more, so 119076 gives 11908.
				long pageHeight = (long)(wordExport.WAdxUyFCk() * 567 + 4) / 10;
				long topMargin = (long)(wordExport.wyESB4NgK() * 567 + 4) / 10;
				long bottomMargin = (long)(wordExport.BNDHd4Uiy() * 567 + 4) / 10;
				long leftMargin = (long)(wordExport.agj() * 567 + 4) / 10;
				long rightMargin = (long)(wordExport.FFJe7AeIF() * 567 + 4) / 10;
				writer.WriteLine(StringDecoder.io("") + tNY5paIWW(pageWidth) + StringDecoder.io("IAB3ADoAaAA9AA==") + tNY5paIWW(pageHeight) + StringDecoder.io(""));
				// The margins are passed in top, right, bottom, left order.
				writer.WriteLine(StringDecoder.io("PAB3ADoAcABnAE0AYQByACAAdwA6AHQAbwBwAD0A") + tNY5paIWW(topMargin) + StringDecoder.io("IAB3ADoAcgBpAGcAaAB0AD0A") + tNY5paIWW(rightMargin) + StringDecoder.io("IAB3ADoAYgBvAHQAdABvAG0APQA=") + tNY5paIWW(bottomMargin) + StringDecoder.io("IAB3ADoAbABlAGYAdAA9AA==") + tNY5paIWW(leftMargin) + StringDecoder.io("IAB3ADoAaABlAGEAZABlAHIAPQA=") + tNY5paIWW(708) + StringDecoder.io("") + tNY5paIWW(708) + StringDecoder.io("IAB3ADoAZwB1AHQAdABlAHIAPQA=") + tNY5paIWW(0) + StringDecoder.io(""));
				writer.WriteLine(StringDecoder.io("") + tNY5paIWW(708) + StringDecoder.io(""));
				writer.WriteLine(StringDecoder.io("") + tNY5paIWW(360) + StringDecoder.io(""));
				writer.WriteLine(StringDecoder.io("PAAvAHcAOgBzAGUAYwB0AFAAcgA+AA==")); // /Page section

				writer.WriteLine(StringDecoder.io("PAAvAHcAOgBiAG8AZAB5AD4A")); // /body
				writer.WriteLine(StringDecoder.io(""));
			}
			// Runs after both using blocks have disposed the writer and the file, so the part is
			// complete on disk when WBojYnTyq receives the export.
			WBojYnTyq(wordExport);
		}
		#endregion //SaveDocument (Part 14)

		#region AddPageContent (Part 15)
		/// <summary>
		/// Draws every object of a page into sb, choosing the routine by type, and draws any
		/// component type not listed as a picture. The using block disposes the page at the end, so
		/// the caller must not use it afterwards.
		/// </summary>
		internal void ExportPage(FastReport.ReportPage page)
		{
			using (page)
				foreach (FastReport.Base obj in page.AllObjects)
				{
					// Objects that are not ReportComponentBase become null and fail every test, so
					// nothing is drawn for them.
					FastReport.ReportComponentBase component = obj as FastReport.ReportComponentBase;
					// A cellular text object is replaced by the component its wj() returns, and
					// that result goes through the tests below.
					if (component is FastReport.CellularTextObject)
						component = (component as FastReport.CellularTextObject).wj();
					// Table cells are skipped here because DrawTable draws each table's cells
					// itself when it reaches the table.
					if (component is FastReport.Table.TableCell)
						continue;
					if (component is FastReport.TextObject)
						DrawObject(component as FastReport.TextObject, null);
					else if (component is FastReport.PictureObject)
						DrawPicture(component, StringDecoder.io(""));
					else if (component is FastReport.ZipCodeObject)
						DrawPicture(component, StringDecoder.io(""));
					else if (component is FastReport.Barcode.BarcodeObject)
						DrawPicture(component, StringDecoder.io("dwBvAHIAZAAvAG0AZQBkAGkAYQAvAEIAYQByAGMAbwBkAGUASQBtAGEAZwBlAA=="));
					else if (component is FastReport.MSChart.MSChartObject)
						DrawPicture(component, StringDecoder.io("dwBvAHIAZAAvAG0AZQBkAGkAYQAvAE0AUwBDAGgAYQByAHQASQBtAGEAZwBlAA=="));
					else if (component is FastReport.RichObject)
						DrawPicture(component, StringDecoder.io(""));
					else if (component is FastReport.Table.TableBase)
						DrawTable(component as FastReport.Table.TableBase);
					else if (component is FastReport.BandBase)
						DrawBand(component as FastReport.BandBase);
					else if (component is FastReport.LineObject)
						DrawLine(component as FastReport.LineObject);
					else if (component is FastReport.ShapeObject)
						DrawShape(component as FastReport.ShapeObject);
					else if (component is FastReport.CheckBoxObject)
						DrawCheckBox(component as FastReport.CheckBoxObject);
					else if (component != null)
						DrawPicture(component, StringDecoder.io(""));
				}
		}
		#endregion //AddPageContent (Part 15)

		/// <summary>
		/// Opens a paragraph in sb, with justification taken from a TextObject's HorzAlign. Other
		/// components, and alignments outside the switch, keep the initial value; EndParagraph
		/// closes the paragraph.
		/// </summary>
		internal void WriteTextParagraph(FastReport.ReportComponentBase component)
		{
			string justification = StringDecoder.io("YwB0AHIA");
			FastReport.TextObject textObject = component as FastReport.TextObject;
			if (component is FastReport.TextObject)
			{
				switch (textObject.HorzAlign)
				{
					case FastReport.HorzAlign.Left: justification = StringDecoder.io("bABlAGYAdAA="); break;
					case FastReport.HorzAlign.Right: justification = StringDecoder.io(""); break;
					case FastReport.HorzAlign.Center: justification = StringDecoder.io(""); break;
					case FastReport.HorzAlign.Justify: justification = StringDecoder.io("YgBvAHQAaAA="); break;
				}
			}
			sb.AppendLine(StringDecoder.io("PAB3ADoAcAA+ADwAdwA6AHAAUAByAD4APAB3ADoAagBjACAAdwA6AHYAYQBsAD0A") + F3tKdbHXn(justification) + StringDecoder.io("IAAvAD4APAAvAHcAOgBwAFAAcgA+AA=="));
		}

		#region DrawText (Part 16)
		/// <summary>
		/// Appends one run for the text in the given font and colour. The font name is repeated in
		/// each font attribute, bold, italic and underline add elements only when set, and the size
		/// is the font size doubled and truncated, so 12 gives 24. Null text appends nothing, and
		/// appendSpace adds a separate run after the text.
		/// </summary>
		private void DrawText(System.Drawing.Font font, System.Drawing.Color color, string text, bool appendSpace)
		{
			long size = (long)(font.Size * 2);
			bool italic = font.Italic;
			bool underline = font.Underline;

			// Draw text
			if (text != null)
			{
				sb.AppendLine(StringDecoder.io("PAB3ADoAcgA+AA=="));
				sb.AppendLine(StringDecoder.io("PAB3ADoAcgBQAHIAPgA=")); // <w:rPr>
				sb.AppendLine(StringDecoder.io("PAB3ADoAcgBGAG8AbgB0AHMAIAB3ADoAYQBzAGMAaQBpAD0A") + F3tKdbHXn(font.Name) + StringDecoder.io("IAB3ADoAaABBAG4AcwBpAD0A") + F3tKdbHXn(font.Name) + StringDecoder.io("") + F3tKdbHXn(font.Name) + StringDecoder.io("IAAvAD4AIAA="));
				if (font.Bold) sb.AppendLine(StringDecoder.io(""));
				if (italic) sb.AppendLine(StringDecoder.io(""));
				if (underline) sb.AppendLine(StringDecoder.io(""));
				sb.AppendLine(StringDecoder.io("PAB3ADoAYwBvAGwAbwByACAAdwA6AHYAYQBsAD0A") + QuotedColor(color) + StringDecoder.io("IAAvAD4A"));
				sb.AppendLine(StringDecoder.io("PAB3ADoAcwB6ACAAdwA6AHYAYQBsAD0A") + tNY5paIWW(size) + StringDecoder.io("IAAvAD4A"));
				sb.AppendLine(StringDecoder.io("PAB3ADoAcwB6AEMAcwAgAHcAOgB2AGEAbAA9AA==") + tNY5paIWW(size) + StringDecoder.io("IAAvAD4A"));
				sb.AppendLine(StringDecoder.io("PAAvAHcAOgByAFAAcgA+AA=="));
				// XmlEscape keeps characters in the report text from breaking the markup.
				sb.AppendLine(StringDecoder.io("PAB3ADoAdAA+AA==") + XmlEscape(text) + StringDecoder.io("")); // Text
				sb.AppendLine(StringDecoder.io(""));
				// Only the glyph-by-glyph callers pass true here.
				if (appendSpace)
					sb.AppendLine(StringDecoder.io("PAB3ADoAcgA+ADwAdwA6AHIAUAByACAALwA+ADwAdwA6AHQAIAB4AG0AbAA6AHMAcABhAGMAZQA9ACIAcAByAGUAcwBlAHIAdgBlACIAPgAgADwALwB3ADoAdAA+ADwALwB3ADoAcgA+AA=="));
			}
		}
		#endregion //DrawText (Part 16)

		/// <summary>
		/// Closes the paragraph that WriteTextParagraph opened. DrawObject calls the two as a pair
		/// once per layout line.
		/// </summary>
		internal void EndParagraph()
		{
			sb.AppendLine(StringDecoder.io(""));
		}

		#region StringStyle (Part 17)
		/// <summary>
		/// Appends one rectangle at an absolute position for a component. Its shading comes from a
		/// solid fill, or from a generated picture for any other fill; it gets a stroke when all
		/// four border lines are on, an optional shadow, and, for a TextObject, a text box with the
		/// laid-out lines. fill is either null or picture markup passed in by DrawPicture.
		/// </summary>
		private void DrawObject(FastReport.ReportComponentBase component, string fill)
		{
			// Stays empty for components that are not TextObject.
			string vertAlign = "";
			if (component is FastReport.TextObject)
				switch ((component as FastReport.TextObject).VertAlign)
				{
					case FastReport.VertAlign.Top: vertAlign = StringDecoder.io("dABvAHAA"); break;
					case FastReport.VertAlign.Center: vertAlign = StringDecoder.io(""); break;
					case FastReport.VertAlign.Bottom: vertAlign = StringDecoder.io(""); break;
				}

			string fillColor = "";
			string stroke = "";
			string noFill = "";

			// Shading
			if (component.Fill is FastReport.SolidFill)
			{
				// A solid fill with alpha above zero sets the fill colour. A transparent one
				// writes the no-fill text only when no picture fill was passed in.
				FastReport.SolidFill solidFill = component.Fill as FastReport.SolidFill;
				System.Drawing.Color color = solidFill.Color;
				if (color.A != 0)
				{
					fillColor = StringDecoder.io("") + QuotedColor(solidFill.Color) + StringDecoder.io("IAA=");
				}
				else if (fill == null)
					noFill = StringDecoder.io("");
			}
			else
			{
				// Picture markup cannot be combined with a non-solid fill, so a component reaching
				// this through DrawPicture must have a SolidFill, or this throws.
				if (fill != null)
					throw new System.Exception(StringDecoder.io(""));

				// Image shapes
				int relationId = 10 + (imageCount = imageCount + 1);
				// Same numbering as DrawPicture: the counter moves first and the relation is the
				// counter plus 10, so the third picture gets 13.
				string extension = StringDecoder.io("");
				string fileName = StringDecoder.io("") + imageCount.ToString() + StringDecoder.io("LgA=") + extension;
				ImageEntry image = new ImageEntry(fileName);
				// Passes true where DrawPicture passes false.
				image.n2tK2CbW9(component, ooExport.vGQw66xyQ(), true);
				ao9OVhfpg(relationId, image);
				fill = StringDecoder.io("") + F3tKdbHXn(StringDecoder.io("cgBJAGQA") + relationId.ToString()) + StringDecoder.io("") + tNY5paIWW(imageCount) + StringDecoder.io("");
			}

			// The stroke is written only when all four sides are on, so a partial border draws no
			// outline; the stroked flag below uses the same test.
			if (component.Border.Lines == FastReport.BorderLines.All)
			{
				stroke = StringDecoder.io("") + QuotedColor(component.Border.Color) + StringDecoder.io("") + F3tKdbHXn(component.Border.Width.ToString(ni));
			}

			sb.AppendLine(StringDecoder.io("PAB3ADoAcgA+AA=="));
			sb.AppendLine(StringDecoder.io(""));
			sb.AppendLine(StringDecoder.io("PAB3ADoAcABpAGMAdAA+AA==")); // <w:pict>
			// Coordinates and sizes use ni, so the decimal separator is always a dot.
			sb.AppendLine(StringDecoder.io("PAB2ADoAcgBlAGMAdAAgAGkAZAA9AA==") + F3tKdbHXn(component.Name) + StringDecoder.io("IABzAHQAeQBsAGUAPQAiAHAAbwBzAGkAdABpAG8AbgA6AGEAYgBzAG8AbAB1AHQAZQA7AG0AYQByAGcAaQBuAC0AbABlAGYAdAA6AA==") + component.AbsLeft.ToString(ni) + StringDecoder.io("cAB0ADsAbQBhAHIAZwBpAG4ALQB0AG8AcAA6AA==") + component.AbsTop.ToString(ni) + StringDecoder.io("") + component.Width.ToString(ni) + StringDecoder.io("OwBoAGUAaQBnAGgAdAA6AA==") + component.Height.ToString(ni) + StringDecoder.io("") + vertAlign + StringDecoder.io("IgAgAA==") + noFill + StringDecoder.io("cwB0AHIAbwBrAGUAZAA9AA==") + F3tKdbHXn(component.Border.Lines == FastReport.BorderLines.All ? StringDecoder.io("dAA=") : StringDecoder.io("ZgA=")) + fillColor + stroke + StringDecoder.io("PgA=")); // <v:rect>
			// Picture markup, if any, goes inside the rectangle right after its opening.
			if (fill != null)
				sb.AppendLine(fill);

			// Shadow
			if (component.Border.Shadow)
			{
				sb.AppendLine(StringDecoder.io("PAB2ADoAcwBoAGEAZABvAHcAIABvAG4APQAiAHQAIgAgAG8AcABhAGMAaQB0AHkAPQAiAC4ANQAiACAAbwBmAGYAcwBlAHQAPQAiADYAcAB0ACwANgBwAHQAIgAgAC8APgA=")); // <v:shadow
			}

			// Text body
			if (component is FastReport.TextObject)
			{
				// The text box and its content are opened here and closed again before the
				// rectangle ends.
				sb.AppendLine(StringDecoder.io("PAB2ADoAdABlAHgAdABiAG8AeAAgAGkAbgBzAGUAdAA9ACIAMAAsADAALAAwACwAMAAiAD4A")); // <v:textbox
				sb.AppendLine(StringDecoder.io("PAB3ADoAdAB4AGIAeABDAG8AbgB0AGUAbgB0AD4A")); // <w:txbxContent
				// Create graphics object
				float scale = 96 / AppFonts.LJimf5pqB();
				FastReport.TextObject textObject = component as FastReport.TextObject;
				using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
				using (System.Drawing.Font font = new System.Drawing.Font(textObject.Font.Name, textObject.Font.Size * scale, textObject.Font.Style))
				using (FastReport.GraphicCache cache = new FastReport.GraphicCache())
				{
					// Align
					System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(textObject.AbsLeft + textObject.Padding.Left, textObject.AbsTop + textObject.Padding.Top, textObject.Width - textObject.Padding.Horizontal, textObject.Height - textObject.Padding.Vertical);
					// SArHqoP8T supplies the string format from the cache with no extra flags,
					// while DrawTextBox builds its format by hand.
					System.Drawing.StringFormat format = textObject.SArHqoP8T(cache, (System.Drawing.StringFormatFlags)0);

					// Brush
					System.Drawing.Brush brush = cache.GetBrush(textObject.TextColor);
					// This layout takes line height, angle, width ratio, justify and WYSIWYG
					// settings straight from the TextObject.
					TextLayout layout = new TextLayout(textObject.Text, graphics, font, brush, bounds,
						format, textObject.HorzAlign, textObject.VertAlign, textObject.LineHeight, textObject.Angle, textObject.FontWidthRatio, textObject.ForceJustify, textObject.Wysiwyg, textObject.HtmlTags, true);

					// Each layout line becomes one paragraph, opened by WriteTextParagraph and
					// closed by EndParagraph.
					foreach (TextLayout.TextLine line in layout.GtvZiCVgv())
					{
						WriteTextParagraph(textObject);
						if (layout.KgKUe5ECP())
						{
							// For paragraph
							foreach (TextLayout.TextRun run in line.arl())
								foreach (TextLayout.TextSpan span in run.YltbLd9GB())
									foreach (TextLayout.TextGlyph glyph in span.arr())
									{
										// Each glyph font is disposed right after its run is
										// appended.
										using (System.Drawing.Font glyphFont = glyph.GetFont())
											DrawText(glyphFont, glyph.RMKOMA6s1().h9q7RnuBx(), glyph.YltbLd9GB(), true);
									}
						}
						else
						{
							// Runs are joined with the separator in front of each one, as in
							// DrawTextBox.
							string text = "";
							foreach (TextLayout.TextRun run in line.arl())
								text += StringDecoder.io("IAA=") + run.RMKOMA6s1();
							DrawText(font, textObject.TextColor, text, false);
						}
						EndParagraph();
					}
				}
				sb.AppendLine(StringDecoder.io("")); // </w:txbxContent>
				sb.AppendLine(StringDecoder.io("PAAvAHYAOgB0AGUAeAB0AGIAbwB4AD4A")); // </v:textbox>
			}
			// Complete shape
			sb.AppendLine(StringDecoder.io("PAAvAHYAOgByAGUAYwB0AD4A")); // </v:rect>
			sb.AppendLine(StringDecoder.io(""));
			sb.AppendLine(StringDecoder.io(""));
		}
		#endregion //StringStyle (Part 17)

		#region DrawPicture (Part 18)
		/// <summary>
		/// Makes a picture entry for a component, registers it, and passes markup that points to it
		/// as fill to DrawObject, which draws the frame. The returned entry is what DrawCheckBox
		/// caches, and prefix goes in front of imageCount in the file name.
		/// </summary>
		private ImageEntry DrawPicture(FastReport.ReportComponentBase component, string prefix)
		{
			// The counter is incremented before the relation number is taken, so the numbers stay
			// in step with DrawImage and DrawObject.
			int relationId = 10 + (imageCount = imageCount + 1);
			string extension = StringDecoder.io("");
			string fileName = prefix + imageCount.ToString() + StringDecoder.io("LgA=") + extension;
			ImageEntry image = new ImageEntry(fileName);
			image.n2tK2CbW9(component, ooExport.vGQw66xyQ(), false);
			ao9OVhfpg(relationId, image);
			string fill = StringDecoder.io("") + F3tKdbHXn(StringDecoder.io("cgBJAGQA") + relationId.ToString()) + StringDecoder.io("") + tNY5paIWW(imageCount) + StringDecoder.io("");
			// The entry is registered before DrawObject runs, and DrawObject gets the fill markup
			// that refers to it.
			DrawObject(component, fill);
			return image;
		}
		#endregion //DrawPicture

		#region StringTable (Part 19)
		/// <summary>
		/// Draws a table in three layers: a background with the table fill, then each cell at its
		/// offset, then a frame with the table border and a new SolidFill.
		/// </summary>
		private void DrawTable(FastReport.Table.TableBase table)
		{
			// The temporary background object is disposed once all three layers are appended.
			using (FastReport.TextObject background = new FastReport.TextObject())
			{
				background.Left = table.AbsLeft;
				background.Top = table.AbsTop;
				float totalWidth = 0;
				// The background width is the smaller of two values: the first-row cell widths
				// summed, and table.Width. Widths 50 and 60 in a table 100 wide give 100.
				for (int column = 0; column < table.ColumnCount; column++)
					totalWidth += table[column, 0].Width;
				background.Width = totalWidth < table.Width ? totalWidth : table.Width;
				background.Height = table.Height;
				background.Fill = table.Fill;
				background.Text = "";
				DrawObject(background, null);
				float left = 0;
				for (int column = 0; column < table.Columns.Count; column++)
				{
					float top = 0;
					for (int row = 0; row < table.RowCount; row++)
					{
						// Cells for which ndv4Z7Aai returns true are skipped, but top still
						// advances by the row height.
						if (!table.ndv4Z7Aai(table[column, row]))
						{
							FastReport.Table.TableCell cell = table[column, row];
							// Left and Top of each cell object are overwritten with offsets from
							// the table origin, and the cells keep these values after export.
							// Columns 50 and 60 wide put cells at left 0 and 50.
							cell.Left = left;
							cell.Top = top;
							DrawObject(cell, null);
						}
						top += table.Rows[row].Height;
					}
					left += table.Columns[column].Width;
				}
				// This frame is appended after the cells, so it comes after them in sb.
				background.Fill = new FastReport.SolidFill();
				background.Border = table.Border;
				DrawObject(background, null);
			}
		}
		#endregion //StringTable

		#region StringBand (Part 20)
		/// <summary>
		/// Draws a band only when iuObD7nm2() or h2yONs9C3() returns true. The band becomes a
		/// temporary text object with its position, size, fill and border; other bands add nothing.
		/// </summary>
		private void DrawBand(FastReport.BandBase band)
		{
			if (band.iuObD7nm2() || band.h2yONs9C3())
				using (FastReport.TextObject background = new FastReport.TextObject())
				{
					background.Left = band.AbsLeft;
					background.Top = band.AbsTop;
					background.Width = band.Width;
					background.Height = band.Height;
					background.Fill = band.Fill;
					background.Border = band.Border;
					background.Text = "";
					DrawObject(background, null);
				}
		}
		#endregion //StringBand

		#region StringLine (Part 21)
		/// <summary>
		/// Appends a straight connector with the line's position, size, colour and width, then one
		/// stroke element for each end cap that has a mapping.
		/// </summary>
		private void DrawLine(FastReport.LineObject line)
		{
			sb.AppendLine(StringDecoder.io("PAB3ADoAcgA+AA=="));
			sb.AppendLine(StringDecoder.io("PAB3ADoAcABpAGMAdAA+AA==")); // <w:pict>
			sb.AppendLine(StringDecoder.io("PAB2ADoAcwBoAGEAcABlACAAdAB5AHAAZQA9ACIAIwBfAHgAMAAwADAAMABfAHQAMwAyACIAIABzAHQAeQBsAGUAPQAiAHAAbwBzAGkAdABpAG8AbgA6AGEAYgBzAG8AbAB1AHQAZQA7AG0AYQByAGcAaQBuAC0AbABlAGYAdAA6AA==") + line.AbsLeft.ToString(ni) + StringDecoder.io("cAB0ADsAbQBhAHIAZwBpAG4ALQB0AG8AcAA6AA==") + line.AbsTop.ToString(ni) + StringDecoder.io("") + line.Width.ToString(ni) + StringDecoder.io("") + line.Height.ToString(ni) + StringDecoder.io("cAB0ACIAIABvADoAYwBvAG4AbgBlAGMAdABvAHIAdAB5AHAAZQA9ACIAcwB0AHIAYQBpAGcAaAB0ACIAIABzAHQAcgBvAGsAZQBjAG8AbABvAHIAPQA=") + QuotedColor(line.Border.Color) + StringDecoder.io("") + line.Border.Width.ToString(ni) + StringDecoder.io("cAB0ACIAPgA="));
			string startArrow = null;
			string endArrow = null;
			// Cap styles outside the four cases leave the value null, so no element is written for
			// that end.
			switch (line.StartCap.Style)
			{
				case FastReport.CapStyle.Arrow: startArrow = StringDecoder.io("YQByAHIAbwB3AA=="); break;
				case FastReport.CapStyle.Circle: startArrow = StringDecoder.io("bwB2AGEAbAA="); break;
				case FastReport.CapStyle.Diamond: startArrow = StringDecoder.io("ZABpAGEAbQBvAG4AZAA="); break;
				case FastReport.CapStyle.Square: startArrow = StringDecoder.io("ZABpAGEAbQBvAG4AZAA="); break;
			}
			switch (line.EndCap.Style)
			{
				case FastReport.CapStyle.Arrow: endArrow = StringDecoder.io("YQByAHIAbwB3AA=="); break;
				case FastReport.CapStyle.Circle: endArrow = StringDecoder.io("bwB2AGEAbAA="); break;
				case FastReport.CapStyle.Diamond: endArrow = StringDecoder.io("ZABpAGEAbQBvAG4AZAA="); break;
				case FastReport.CapStyle.Square: endArrow = StringDecoder.io("ZABpAGEAbQBvAG4AZAA="); break;
			}
			// The end cap element is appended before the start cap element.
			if (endArrow != null) sb.AppendLine(StringDecoder.io("PAB2ADoAcwB0AHIAbwBrAGUAIABlAG4AZABhAHIAcgBvAHcAPQA=") + F3tKdbHXn(endArrow) + StringDecoder.io(""));
			if (startArrow != null) sb.AppendLine(StringDecoder.io("PAB2ADoAcwB0AHIAbwBrAGUAIABzAHQAYQByAHQAYQByAHIAbwB3AD0A") + F3tKdbHXn(startArrow) + StringDecoder.io(""));
			sb.AppendLine(StringDecoder.io(""));
			sb.AppendLine(StringDecoder.io(""));
			sb.AppendLine(StringDecoder.io(""));
		}
		#endregion //StringLine

		#region StringShape (Part 22)
		/// <summary>
		/// Appends one shape element for each of the five supported kinds, with absolute position
		/// and size in ni format, then the border width.
		/// </summary>
		private void DrawShape(FastReport.ShapeObject shape)
		{
			sb.AppendLine(StringDecoder.io("PAB3ADoAcgA+AA=="));
			sb.AppendLine(StringDecoder.io("PAB3ADoAcABpAGMAdAA+AA==")); // <w:pict>

			switch (shape.Shape)
			{
				case FastReport.ShapeKind.Rectangle:
					sb.AppendLine(StringDecoder.io("PAB2ADoAcgBlAGMAdAAgAHMAdAB5AGwAZQA9ACIAcABvAHMAaQB0AGkAbwBuADoAYQBiAHMAbwBsAHUAdABlADsAbQBhAHIAZwBpAG4ALQBsAGUAZgB0ADoA") + shape.AbsLeft.ToString(ni)
									+ StringDecoder.io("cAB0ADsAbQBhAHIAZwBpAG4ALQB0AG8AcAA6AA==") + shape.AbsTop.ToString(ni) +
									StringDecoder.io("") + shape.Width.ToString(ni) +
									StringDecoder.io("") + shape.Height.ToString(ni) +
									StringDecoder.io("cAB0ACIA"));
					break;
				case FastReport.ShapeKind.Diamond:
					sb.AppendLine(StringDecoder.io("PAB2ADoAcwBoAGEAcABlACAAdAB5AHAAZQA9ACIAIwBfAHgAMAAwADAAMABfAHQANAAiACAAcwB0AHkAbABlAD0AIgBwAG8AcwBpAHQAaQBvAG4AOgBhAGIAcwBvAGwAdQB0AGUAOwBtAGEAcgBnAGkAbgAtAGwAZQBmAHQAOgA=") + shape.AbsLeft.ToString(ni)
										+ StringDecoder.io("cAB0ADsAbQBhAHIAZwBpAG4ALQB0AG8AcAA6AA==") + shape.AbsTop.ToString(ni) +
										StringDecoder.io("") + shape.Width.ToString(ni) +
										StringDecoder.io("") + shape.Height.ToString(ni) +
										StringDecoder.io("cAB0ACIA"));
					break;
				case FastReport.ShapeKind.Ellipse:
					sb.AppendLine(StringDecoder.io("PAB2ADoAbwB2AGEAbAAgAHMAdAB5AGwAZQA9ACIAcABvAHMAaQB0AGkAbwBuADoAYQBiAHMAbwBsAHUAdABlADsAbQBhAHIAZwBpAG4ALQBsAGUAZgB0ADoA") + shape.AbsLeft.ToString(ni)
									+ StringDecoder.io("cAB0ADsAbQBhAHIAZwBpAG4ALQB0AG8AcAA6AA==") + shape.AbsTop.ToString(ni) +
									StringDecoder.io("") + shape.Width.ToString(ni) +
									StringDecoder.io("") + shape.Height.ToString(ni) +
									StringDecoder.io("cAB0ACIA"));
					break;
				case FastReport.ShapeKind.RoundRectangle:
					sb.AppendLine(StringDecoder.io("PAB2ADoAcgBvAHUAbgBkAHIAZQBjAHQAIABzAHQAeQBsAGUAPQAiAHAAbwBzAGkAdABpAG8AbgA6AGEAYgBzAG8AbAB1AHQAZQA7AG0AYQByAGcAaQBuAC0AbABlAGYAdAA6AA==") + shape.AbsLeft.ToString(ni)
										+ StringDecoder.io("cAB0ADsAbQBhAHIAZwBpAG4ALQB0AG8AcAA6AA==") + shape.AbsTop.ToString(ni) +
										StringDecoder.io("") + shape.Width.ToString(ni) +
										StringDecoder.io("") + shape.Height.ToString(ni) +
										StringDecoder.io("cAB0ACIAIABhAHIAYwBzAGkAegBlAD0AIgAxADAAOQAyADMAZgAiAA==")); // Rounding arc
					break;
				case FastReport.ShapeKind.Triangle:
					sb.AppendLine(StringDecoder.io("PAB2ADoAcwBoAGEAcABlACAAdAB5AHAAZQA9ACIAIwBfAHgAMAAwADAAMABfAHQANQAiACAAcwB0AHkAbABlAD0AIgBwAG8AcwBpAHQAaQBvAG4AOgBhAGIAcwBvAGwAdQB0AGUAOwBtAGEAcgBnAGkAbgAtAGwAZQBmAHQAOgA=") + shape.AbsLeft.ToString(ni)
										+ StringDecoder.io("cAB0ADsAbQBhAHIAZwBpAG4ALQB0AG8AcAA6AA==") + shape.AbsTop.ToString(ni) +
										StringDecoder.io("") + shape.Width.ToString(ni) +
										StringDecoder.io("") + shape.Height.ToString(ni) +
										StringDecoder.io("cAB0ACIA"));
					break;
				default:
					// Any other kind throws after the two opening lines are already in sb.
					throw new System.Exception(StringDecoder.io("VQBuAHMAdQBwAHAAbwByAHQAZQBkACAAcwBoAGEAcABlACAAawBpAG4AZAA=")); // Unsupported shape kind
			}

			// The border width is written after the shape element for every kind.
			sb.AppendLine(StringDecoder.io("") + shape.Border.Width.ToString(ni) + StringDecoder.io("cAB0ACIAIAAvAD4A"));
			sb.AppendLine(StringDecoder.io(""));
			sb.AppendLine(StringDecoder.io(""));
		}
		#endregion //StringShape

		#region StringCheckBox (Part 23)
		/// <summary>
		/// Draws a checkbox picture the first time a name and Checked state pair appears, and
		/// stores the entry. A later checkbox with the same pair takes the stored entry without
		/// calling DrawPicture, so no markup is appended for it.
		/// </summary>
		private void DrawCheckBox(FastReport.CheckBoxObject checkBox)
		{
			ImageEntry image;
			string key = checkBox.Name + checkBox.Checked.ToString();
			if (!cachedCheckboxes.ContainsKey(key))
			{
				image = DrawPicture(checkBox, StringDecoder.io(""));
				cachedCheckboxes.Add(key, image);
			}
			else
				image = cachedCheckboxes[key];

		}
		#endregion //StringCheckBox

	} // OOXMLPart
	#endregion //OOXMLPart (Part 1)

} // ooXml exporters
