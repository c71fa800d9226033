// Stand-in for the missing base of the Excel export's hyperlink part (HyperlinkExporter): the part's
// target, text and file name, and the helper that writes a value as a quoted XML attribute value.
using System.Security;

namespace HyperlinkExporting
{
    internal abstract class HyperlinkExportBase
    {
        public abstract string GetTargetUrl();

        public abstract string GetDisplayText();

        public abstract string FileName { get; }

        protected static string QuoteAttributeValue(string value)
        {
            return "\"" + SecurityElement.Escape(value) + "\"";
        }
    }
}
