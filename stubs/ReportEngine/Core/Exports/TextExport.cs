// Stand-in for the missing report engine: exports the prepared pages to plain text. Each row of
// text objects becomes lines of text, each object starting at the character column its left edge
// gives (8 pixels a character) and wrapped at its width; pages are separated by a form feed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FastReport.Preview;

namespace FastReport.Export.Text
{
    public partial class TextExport : ExportBase
    {
        private const float CharWidth = 8;

        protected override void Write(PreparedPages pages, Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            for (int p = 0; p < pages.Count; p++)
            {
                if (p > 0)
                    sb.Append('\f');
                foreach (List<TextObject> row in ExportLayout.Rows(pages[p]))
                {
                    List<StringBuilder> lines = new List<StringBuilder>();
                    foreach (TextObject t in row)
                    {
                        int column = (int)Math.Round(t.Left / CharWidth);
                        List<string> parts = Wrap(t.Text, Math.Max(1, (int)(t.Width / CharWidth)));
                        for (int i = 0; i < parts.Count; i++)
                        {
                            if (lines.Count <= i)
                                lines.Add(new StringBuilder());
                            StringBuilder line = lines[i];
                            if (line.Length > 0 && line.Length >= column)
                                line.Append(' ');
                            line.Append(' ', Math.Max(0, column - line.Length)).Append(parts[i]);
                        }
                    }
                    foreach (StringBuilder line in lines)
                        sb.Append(line.ToString().TrimEnd()).Append("\r\n");
                }
            }
            byte[] bytes = new UTF8Encoding(false).GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Splits text at its line breaks and between words so no line is longer than width characters.</summary>
        private static List<string> Wrap(string text, int width)
        {
            List<string> result = new List<string>();
            foreach (string para in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = "";
                foreach (string word in para.Split(' '))
                {
                    if (line.Length > 0 && line.Length + 1 + word.Length > width)
                    {
                        result.Add(line);
                        line = word;
                    }
                    else
                        line = line.Length == 0 ? word : line + " " + word;
                }
                result.Add(line);
            }
            return result;
        }
    }
}
