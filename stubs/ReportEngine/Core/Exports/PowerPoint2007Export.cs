// Stand-in for the missing report engine: exports the prepared pages to a PowerPoint presentation
// (.pptx): a slide of the paper's size for each page, each object that has text or a fill a shape
// at its place, with its text, font size, bold, italic, color and alignment. The package holds the
// one master, layout and theme a presentation needs.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport.Export.OoXML
{
    public partial class PowerPoint2007Export : ExportBase
    {
        private const int EmuPerPixel = 9525;
        private const string Ns = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"" + OoxmlPackage.Relationships +
            "\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        private const string Head = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n";
        private const string EmptyTree = "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>";

        protected override void Write(PreparedPages pages, Stream stream)
        {
            PreparedPage first = pages.FirstOrDefault() ?? new PreparedPage();
            ZipArchive zip = new ZipArchive();
            List<string> types = new List<string> {
                "ppt/presentation.xml", "presentationml.presentation.main+xml",
                "ppt/slideMasters/slideMaster1.xml", "presentationml.slideMaster+xml",
                "ppt/slideLayouts/slideLayout1.xml", "presentationml.slideLayout+xml",
                "ppt/theme/theme1.xml", "theme+xml" };
            List<string> rels = new List<string> { "slideMaster", "slideMasters/slideMaster1.xml", "theme", "theme/theme1.xml" };
            StringBuilder ids = new StringBuilder();
            for (int i = 1; i <= pages.Count; i++)
            {
                types.Add("ppt/slides/slide" + i + ".xml");
                types.Add("presentationml.slide+xml");
                rels.Add("slide");
                rels.Add("slides/slide" + i + ".xml");
                ids.Append("<p:sldId id=\"").Append(255 + i).Append("\" r:id=\"rId").Append(2 + i).Append("\"/>");
                zip.AddText("ppt/slides/slide" + i + ".xml", Slide(pages[i - 1]));
                OoxmlPackage.AddRels(zip, "ppt/slides/_rels/slide" + i + ".xml.rels", "slideLayout", "../slideLayouts/slideLayout1.xml");
            }
            OoxmlPackage.AddContentTypes(zip, types.ToArray());
            OoxmlPackage.AddRels(zip, "_rels/.rels", "officeDocument", "ppt/presentation.xml");
            zip.AddText("ppt/presentation.xml", Head + "<p:presentation " + Ns + "><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rId1\"/></p:sldMasterIdLst>" +
                (ids.Length > 0 ? "<p:sldIdLst>" + ids + "</p:sldIdLst>" : "") +
                "<p:sldSz cx=\"" + Emu(first.WidthInPixels) + "\" cy=\"" + Emu(first.HeightInPixels) + "\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>");
            OoxmlPackage.AddRels(zip, "ppt/_rels/presentation.xml.rels", rels.ToArray());
            zip.AddText("ppt/slideMasters/slideMaster1.xml", Head + "<p:sldMaster " + Ns + "><p:cSld><p:spTree>" + EmptyTree + "</p:spTree></p:cSld>" +
                "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>" +
                "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/></p:sldLayoutIdLst></p:sldMaster>");
            OoxmlPackage.AddRels(zip, "ppt/slideMasters/_rels/slideMaster1.xml.rels", "slideLayout", "../slideLayouts/slideLayout1.xml", "theme", "../theme/theme1.xml");
            zip.AddText("ppt/slideLayouts/slideLayout1.xml", Head + "<p:sldLayout " + Ns + " type=\"blank\"><p:cSld name=\"Blank\"><p:spTree>" + EmptyTree +
                "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>");
            OoxmlPackage.AddRels(zip, "ppt/slideLayouts/_rels/slideLayout1.xml.rels", "slideMaster", "../slideMasters/slideMaster1.xml");
            zip.AddText("ppt/theme/theme1.xml", Theme());
            zip.SaveToStream(stream);
        }

        private static string Slide(PreparedPage page)
        {
            StringBuilder sb = new StringBuilder(Head + "<p:sld " + Ns + "><p:cSld><p:spTree>" + EmptyTree);
            int id = 2;
            // This stub turns only text objects and filled objects into shapes and skips pictures,
            // lines and borders, while FastReport's PowerPoint export also draws pictures.
            foreach (ReportComponentBase obj in page.Objects)
            {
                TextObject t = obj as TextObject;
                bool hasText = t != null && !string.IsNullOrEmpty(t.Text);
                if (!hasText && obj.FillColor.A == 0)
                    continue;
                sb.Append("<p:sp><p:nvSpPr><p:cNvPr id=\"").Append(id).Append("\" name=\"Object ").Append(id++).Append("\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr>")
                    .Append("<p:spPr><a:xfrm><a:off x=\"").Append(Emu(obj.Left)).Append("\" y=\"").Append(Emu(obj.Top)).Append("\"/><a:ext cx=\"")
                    .Append(Emu(obj.Width)).Append("\" cy=\"").Append(Emu(obj.Height)).Append("\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom>")
                    .Append(obj.FillColor.A > 0 ? Fill(obj.FillColor) : "<a:noFill/>").Append("</p:spPr>")
                    .Append("<p:txBody><a:bodyPr wrap=\"").Append(t == null || t.WordWrap ? "square" : "none").Append("\" lIns=\"19050\" tIns=\"19050\" rIns=\"19050\" bIns=\"19050\" anchor=\"")
                    .Append(t == null ? "t" : t.VertAlign == VertAlign.Center ? "ctr" : t.VertAlign == VertAlign.Bottom ? "b" : "t").Append("\"/><a:lstStyle/>");
                if (!hasText)
                    sb.Append("<a:p/>");
                else
                    foreach (string line in t.Text.Replace("\r\n", "\n").Split('\n'))
                        sb.Append("<a:p><a:pPr algn=\"").Append(t.HorzAlign == HorzAlign.Center ? "ctr" : t.HorzAlign == HorzAlign.Right ? "r" : t.HorzAlign == HorzAlign.Justify ? "just" : "l")
                            .Append("\"/><a:r><a:rPr lang=\"en-US\" sz=\"").Append((int)(t.FontSize * 100)).Append("\" b=\"").Append(t.Bold ? 1 : 0).Append("\" i=\"").Append(t.Italic ? 1 : 0).Append("\">")
                            .Append(Fill(t.TextColor)).Append("<a:latin typeface=\"").Append(ExportLayout.Xml(t.FontName)).Append("\"/></a:rPr><a:t>")
                            .Append(ExportLayout.Xml(line)).Append("</a:t></a:r></a:p>");
                sb.Append("</p:txBody></p:sp>");
            }
            return sb.Append("</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>").ToString();
        }

        private static long Emu(float pixels) => (long)(pixels * EmuPerPixel);

        private static string Fill(Color c) => "<a:solidFill><a:srgbClr val=\"" + (c.ToArgb() & 0xFFFFFF).ToString("X6", CultureInfo.InvariantCulture) + "\"/></a:solidFill>";

        /// <summary>The plainest theme a presentation accepts: its colors, Arial, and one style of each kind thrice.</summary>
        private static string Theme()
        {
            string[] names = { "dk1", "lt1", "dk2", "lt2", "accent1", "accent2", "accent3", "accent4", "accent5", "accent6", "hlink", "folHlink" };
            string[] colors = { "000000", "FFFFFF", "1F497D", "EEECE1", "4F81BD", "C0504D", "9BBB59", "8064A2", "4BACC6", "F79646", "0000FF", "800080" };
            string fill = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
            string font = "<a:latin typeface=\"Arial\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/>";
            string Thrice(string s) => s + s + s;
            return Head + "<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Report\"><a:themeElements><a:clrScheme name=\"Report\">" +
                string.Concat(names.Select((n, i) => "<a:" + n + "><a:srgbClr val=\"" + colors[i] + "\"/></a:" + n + ">")) + "</a:clrScheme>" +
                "<a:fontScheme name=\"Report\"><a:majorFont>" + font + "</a:majorFont><a:minorFont>" + font + "</a:minorFont></a:fontScheme>" +
                "<a:fmtScheme name=\"Report\"><a:fillStyleLst>" + Thrice(fill) + "</a:fillStyleLst><a:lnStyleLst>" + Thrice("<a:ln w=\"9525\">" + fill + "</a:ln>") +
                "</a:lnStyleLst><a:effectStyleLst>" + Thrice("<a:effectStyle><a:effectLst/></a:effectStyle>") + "</a:effectStyleLst><a:bgFillStyleLst>" + Thrice(fill) +
                "</a:bgFillStyleLst></a:fmtScheme></a:themeElements></a:theme>";
        }
    }
}
