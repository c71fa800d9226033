// Stand-in for the missing report engine: exports the prepared pages to RTF. Each prepared page is a
// section of its paper size; each object is a frame at its place on the page, with its text, font,
// color and fill.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using FastReport.Preview;

namespace FastReport.Export.RichText
{
    public partial class RTFExport : ExportBase
    {
        /// <summary>Twips (1/1440 inch) in a page pixel (1/96 inch).</summary>
        private const int TwipsPerPixel = 15;

        protected override void Write(PreparedPages pages, Stream stream)
        {
            List<string> fonts = new List<string>();
            List<Color> colors = new List<Color>();
            StringBuilder body = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
            {
                PreparedPage page = pages[i];
                if (i > 0)
                    body.Append("\\sect");
                body.AppendFormat(CultureInfo.InvariantCulture, "\\sectd\\sbkpage\\pgwsxn{0}\\pghsxn{1}\\marglsxn0\\margrsxn0\\margtsxn0\\margbsxn0{2}\n",
                    Twips(page.WidthInPixels), Twips(page.HeightInPixels), page.Landscape ? "\\lndscpsxn" : "");
                foreach (ReportComponentBase obj in page.Objects)
                    WriteObject(body, obj, fonts, colors);
            }
            StringBuilder sb = new StringBuilder("{\\rtf1\\ansi\\ansicpg1252\\deff0\n{\\fonttbl");
            for (int i = 0; i < fonts.Count; i++)
                sb.Append("{\\f").Append(i).Append("\\fnil ").Append(Escape(fonts[i])).Append(";}");
            sb.Append("}\n{\\colortbl;");
            foreach (Color c in colors)
                sb.AppendFormat("\\red{0}\\green{1}\\blue{2};", c.R, c.G, c.B);
            sb.Append("}\n");
            if (pages.Count > 0)
                sb.AppendFormat("\\paperw{0}\\paperh{1}\\margl0\\margr0\\margt0\\margb0\n", Twips(pages[0].WidthInPixels), Twips(pages[0].HeightInPixels));
            sb.Append(body).Append("}\n");
            byte[] bytes = Encoding.ASCII.GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static int Twips(float pixels) => (int)System.Math.Round(pixels * TwipsPerPixel);

        private static int Index<T>(List<T> list, T item)
        {
            int i = list.IndexOf(item);
            if (i < 0)
            {
                list.Add(item);
                i = list.Count - 1;
            }
            return i;
        }

        /// <summary>An object as a frame paragraph of exact size at its place on the page.</summary>
        private static void WriteObject(StringBuilder sb, ReportComponentBase obj, List<string> fonts, List<Color> colors)
        {
            TextObject t = obj as TextObject;
            // An object that is not a text and has no fill is skipped, and any other non-text
            // object gives only its fill. The library's RTF export also writes pictures and other
            // objects.
            if (obj.FillColor.A == 0 && string.IsNullOrEmpty(t?.Text))
                return;
            sb.AppendFormat("{{\\pard\\plain\\pvpg\\phpg\\posx{0}\\posy{1}\\absw{2}\\absh-{3}", Twips(obj.Left), Twips(obj.Top), Twips(obj.Width), Twips(obj.Height));
            if (obj.FillColor.A > 0)
                sb.Append("\\cbpat").Append(Index(colors, Color.FromArgb(obj.FillColor.R, obj.FillColor.G, obj.FillColor.B)) + 1);
            if (t != null)
            {
                sb.Append(t.HorzAlign == HorzAlign.Center ? "\\qc" : t.HorzAlign == HorzAlign.Right ? "\\qr" : t.HorzAlign == HorzAlign.Justify ? "\\qj" : "\\ql");
                sb.Append("\\f").Append(Index(fonts, t.FontName)).Append("\\fs").Append((int)System.Math.Round(t.FontSize * 2));
                sb.Append("\\cf").Append(Index(colors, Color.FromArgb(t.TextColor.R, t.TextColor.G, t.TextColor.B)) + 1);
                if (t.Bold)
                    sb.Append("\\b");
                if (t.Italic)
                    sb.Append("\\i");
                sb.Append(' ').Append(Escape(t.Text ?? ""));
            }
            sb.Append("\\par}\n");
        }

        /// <summary>RTF text: control characters escaped, line breaks as \line, characters past ASCII as \uN?.</summary>
        internal static string Escape(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s.Replace("\r\n", "\n"))
            {
                if (c == '\\' || c == '{' || c == '}')
                    sb.Append('\\').Append(c);
                else if (c == '\n')
                    sb.Append("\\line ");
                else if (c > 127)
                    sb.Append("\\u").Append((int)(short)c).Append('?');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
