// Stand-in for the missing report engine: the base of exports, which write a report's prepared
// pages to a stream.
using System;
using System.IO;
using FastReport.Preview;

namespace FastReport.Export
{
    public abstract partial class ExportBase : IDisposable
    {
        /// <summary>Whether a progress window is shown; the stand-in shows none.</summary>
        public bool ShowProgress { get; set; } = true;

        /// <summary>The report being exported.</summary>
        public Report Report { get; private set; }

        /// <summary>Writes the report's prepared pages, preparing the report first when it has none.</summary>
        public void Export(Report report, Stream stream)
        {
            Report = report;
            if (report.PreparedPages.Count == 0)
                report.Prepare();
            Write(report.PreparedPages, stream);
        }

        public void Export(Report report, string fileName)
        {
            using (FileStream stream = File.Create(fileName))
                Export(report, stream);
        }

        protected abstract void Write(PreparedPages pages, Stream stream);

        public virtual void Dispose() { }
    }
}
