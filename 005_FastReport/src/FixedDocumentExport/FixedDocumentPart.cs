/*
 * Collects export items as document links and writes them to one text file, in the order they were
 * added, between fixed opening and closing lines. Each link adds one line containing its FileName,
 * passed through ayq. AddDocumentLink calls must come before WritePackage, because the file is
 * written once from the list as it stands.
 */
using System.Collections;
using FastReport.Export.OoXML;
using System.IO;
using FixedDocumentExport;

namespace FixedDocumentExport
{
    class FixedDocumentPart : ReportPackaging.PackagePart
    {
        /// <summary>
        /// RelationType and ContentType both return null for this part.
        /// </summary>
        public override string RelationType
        {
            get { return null; }
        }

        public override string ContentType
        {
            get { return null; }
        }

        public override string FileName
        {
            // This value is both the part's name and the suffix of the path WritePackage creates
            // on disk.
            get { return StringDecoder.ii("LwBEAG8AYwB1AG0AZQBuAHQAcwAvADEALwBGAGkAeABlAGQARABvAGMAdQBtAGUAbgB0AC4AZgBkAG8AYwA="); }
        }

        internal void AddDocumentLink(ExportModel.ExportItem documentLink)
        {
            documentLinks.Add(documentLink);
        }

        internal void WritePackage(XPSExport export)
        {
            // The base path and FileName are joined by plain concatenation, so any separator must
            // come from one of them; FileMode.Create replaces an existing file.
            using (FileStream file = new FileStream(export.uSSWT35O2() + FileName, FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(file))
                {
                    writer.WriteLine(StringDecoder.ii("PAA/AHgAbQBsACAAdgBlAHIAcwBpAG8AbgA9ACIAMQAuADAAIgAgAGUAbgBjAG8AZABpAG4AZwA9ACIAdQB0AGYALQA4ACIAIAA/AD4A"));
                    writer.WriteLine(StringDecoder.ii("PABGAGkAeABlAGQARABvAGMAdQBtAGUAbgB0ACAAeABtAGwAbgBzAD0AIgBoAHQAdABwADoALwAvAHMAYwBoAGUAbQBhAHMALgBtAGkAYwByAG8AcwBvAGYAdAAuAGMAbwBtAC8AeABwAHMALwAyADAAMAA1AC8AMAA2ACIAPgA="));
                    // With no links added, only the two header lines and the closing line are
                    // written.
                    foreach (ExportModel.ExportItem link in documentLinks)
                    {
                        writer.WriteLine(StringDecoder.ii("PABQAGEAZwBlAEMAbwBuAHQAZQBuAHQAIABTAG8AdQByAGMAZQA9AA==") + ayq(link.FileName) + StringDecoder.ii("Ig/Pg=="));
                    }
                    writer.WriteLine(StringDecoder.ii("PAAvAEYAaQB4AGUAZABEAG8AYwB1AG0AZQBuAHQAPgA="));
                }
            }
        }

        /// <summary>
        /// Filled only by AddDocumentLink and created in the constructor, so it is never null when
        /// WritePackage reads it.
        /// </summary>
        System.Collections.ArrayList documentLinks;

        internal FixedDocumentPart()
        {
            documentLinks = new ArrayList();
        }
    }
}
