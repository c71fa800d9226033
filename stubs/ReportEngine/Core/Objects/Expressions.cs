// Stand-in for the missing report engine: the [expressions] in the text of text and barcode
// objects. A pair of brackets may hold more brackets: the outer pair is the expression.
using System.Collections.Generic;

namespace FastReport
{
    public partial class TextObject
    {
        /// <summary>The expressions in the text, without their brackets, in order.</summary>
        public string[] GetExpressions() => Expressions.Find(Text);
    }

    internal static class Expressions
    {
        /// <summary>The contents of each outermost pair of brackets; an unclosed bracket ends the search.</summary>
        public static string[] Find(string text)
        {
            List<string> found = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < (text ?? "").Length; i++)
            {
                if (text[i] == '[' && depth++ == 0)
                    start = i + 1;
                else if (text[i] == ']' && depth > 0 && --depth == 0)
                    found.Add(text.Substring(start, i - start));
            }
            return found.ToArray();
        }
    }
}

namespace FastReport.Barcode
{
    public partial class BarcodeObject
    {
        /// <summary>The expressions in the text, without their brackets, in order.</summary>
        public string[] GetExpressions() => Expressions.Find(Text);
    }
}
