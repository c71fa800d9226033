/*
 * Produces a relationships part for an OOExportBase package. Two fixed StringTable lines are
 * written into a memory stream, which is added to the export's zip under the part name from
 * FileName.
 */
namespace WordRelationsExport {
    using System.Runtime.CompilerServices;
    using EmbeddedFiles;
    using StringLiterals;
    using FastReport.Export;
    using FastReport.Export.OoXML;
    using System.IO;

    internal class WordRelationsFile : EmbeddedFileBase {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ContentType() {
            return StringTable.iT92UD3y1y5(377728);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string FileExtension() {
            return StringTable.iT92UD3y1y5(377906);
        }

        public override string FileName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return StringTable.iT92UD3y1y5(378048); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExportRelations(OOExportBase export) {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            // The content does not depend on the export's data, so every call writes the same
            // bytes.
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(331740));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(392004));

            // Resetting Position is needed so the zip receives the written bytes from the
            // beginning.
            memoryStream.Position = 0;
            export.GetZip().AddStream(ExportUtils.GetPartName(this.FileName), (System.IO.Stream)memoryStream);
        }

    }
}
