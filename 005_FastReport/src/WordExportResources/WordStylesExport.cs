/*
 * Writes the styles part of a Word2007Export package. ExportStyles builds the part in memory from
 * a fixed sequence of StringTable lines. It then adds the part to the export's zip under the part
 * name derived from FileName, while ContentType and FileExtension supply the matching fixed
 * values.
 */
namespace WordExportResources {
    using System.Runtime.CompilerServices;
    using EmbeddedFiles;
    using StringLiterals;
    using FastReport.Export;
    using FastReport.Export.OoXML;
    using System.IO;

    internal class WordStylesExport : EmbeddedFileBase {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ContentType() {
            return StringTable.iT92UD3y1y5(358316);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string FileExtension() {
            return StringTable.iT92UD3y1y5(358474);
        }

        public override string FileName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return StringTable.iT92UD3y1y5(358630); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ExportStyles(Word2007Export export) {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            // These lines are written in a fixed order and together form the part, so reordering,
            // dropping or inserting one changes the output; nothing from the report is used.
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(331740));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(358670));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(358990));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(359042));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(359130));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(359182));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(359238));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(359298));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(359536));
            ExportUtils.WriteLn(memoryStream, StringTable.iT92UD3y1y5(359558));

            // Rewinds the stream so that AddStream reads the part from its start, not from the end
            // left by the writes.
            memoryStream.Position = 0;
            export.GetZip().AddStream(ExportUtils.GetPartName(this.FileName), (System.IO.Stream)memoryStream);
        }

    }
}
