// Stand-in for the missing report engine: the parts every Office Open XML export writes (content
// types and relationships) into its zip package.
using System.Text;
using FastReport.Utils;

namespace FastReport.Export.OoXML
{
    internal static class OoxmlPackage
    {
        public const string Relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        /// <summary>[Content_Types].xml: defaults for .rels and .xml, and each part's own content type (part name, type, ...).</summary>
        public static void AddContentTypes(ZipArchive zip, params string[] overrides)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n")
                .Append("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">")
                .Append("<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>")
                .Append("<Default Extension=\"xml\" ContentType=\"application/xml\"/>");
            for (int i = 0; i + 1 < overrides.Length; i += 2)
                sb.Append("<Override PartName=\"/").Append(overrides[i]).Append("\" ContentType=\"application/vnd.openxmlformats-officedocument.")
                    .Append(overrides[i + 1]).Append("\"/>");
            zip.AddText("[Content_Types].xml", sb.Append("</Types>").ToString());
        }

        /// <summary>A relationships part: rId1, rId2, ... for the (type, target) pairs given.</summary>
        public static void AddRels(ZipArchive zip, string fileName, params string[] typesAndTargets)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n")
                .Append("<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
            for (int i = 0; i + 1 < typesAndTargets.Length; i += 2)
                sb.Append("<Relationship Id=\"rId").Append(i / 2 + 1).Append("\" Type=\"").Append(Relationships).Append('/')
                    .Append(typesAndTargets[i]).Append("\" Target=\"").Append(typesAndTargets[i + 1]).Append("\"/>");
            zip.AddText(fileName, sb.Append("</Relationships>").ToString());
        }
    }
}
