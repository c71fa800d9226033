// Stand-in for the missing report engine: the base of exports, which write a report's prepared
// pages to a stream.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FastReport.Preview;

namespace FastReport
{
    /// <summary>Which pages an export or a print job takes.</summary>
    public enum PageRange { All, Current, PageNumbers }
}

namespace FastReport.Export
{
    public abstract partial class ExportBase : IDisposable
    {
        /// <summary>Whether a progress window is shown; the stand-in shows none.</summary>
        public bool ShowProgress { get; set; } = true;

        /// <summary>Which pages are exported; with PageNumbers, those that <see cref="PageNumbers"/> lists.</summary>
        public PageRange PageRange { get; set; }

        /// <summary>Page numbers and ranges, such as "1,3-5".</summary>
        public string PageNumbers { get; set; } = "";

        /// <summary>The page shown when the export started, for PageRange.Current (1-based).</summary>
        public int CurPage { get; set; } = 1;

        /// <summary>The report being exported.</summary>
        public Report Report { get; private set; }

        /// <summary>Writes the report's prepared pages, preparing the report first when it has none.</summary>
        public void Export(Report report, Stream stream)
        {
            Report = report;
            if (report.PreparedPages.Count == 0)
                report.Prepare();
            Write(SelectedPages(report.PreparedPages), stream);
        }

        /// <summary>The pages the page range selects, in order.</summary>
        protected PreparedPages SelectedPages(PreparedPages all)
        {
            if (PageRange == PageRange.All)
                return all;
            HashSet<int> numbers = new HashSet<int>();
            if (PageRange == PageRange.Current)
                numbers.Add(CurPage);
            else
                foreach (string part in PageNumbers.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] ends = part.Split('-');
                    int from = int.Parse(ends[0].Trim());
                    int to = ends.Length > 1 && ends[1].Trim() != "" ? int.Parse(ends[1].Trim()) : (ends.Length > 1 ? all.Count : from);
                    for (int i = from; i <= to; i++)
                        numbers.Add(i);
                }
            PreparedPages result = new PreparedPages(null);
            result.AddRange(all.Where((p, i) => numbers.Contains(i + 1)));
            return result;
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
