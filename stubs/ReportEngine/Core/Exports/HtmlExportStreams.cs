// Stand-in for the missing report engine: the HTML export's generated files, for server code
// that keeps the documents in memory instead of writing files (SaveStreams), and the HTML
// document itself for the web archive export.
using System.Collections.Generic;
using System.IO;
using FastReport.Preview;

namespace FastReport.Export.Html
{
    public partial class HTMLExport
    {
        /// <summary>Objects as absolutely placed layers; the stand-in always places them so.</summary>
        public bool Layers { get; set; } = true;

        /// <summary>A navigation frame around the pages; the stand-in writes none.</summary>
        public bool Navigator { get; set; } = true;

        /// <summary>The documents go to <see cref="GeneratedStreams"/> (named by <see cref="GeneratedFiles"/>) instead of the stream given.</summary>
        public bool SaveStreams { get; set; }

        /// <summary>The file names of the generated documents: index.html with all pages (SinglePage), else one per page.</summary>
        public List<string> GeneratedFiles { get; } = new List<string>();

        public List<Stream> GeneratedStreams { get; } = new List<Stream>();

        /// <summary>Writes the pages as one document (SinglePage) or a document per page into generated streams.</summary>
        private void SaveToGeneratedStreams(PreparedPages pages)
        {
            GeneratedFiles.Clear();
            GeneratedStreams.Clear();
            for (int i = 0; i < (SinglePage ? 1 : pages.Count); i++)
            {
                PreparedPages part = new PreparedPages(null);
                if (SinglePage)
                    part.AddRange(pages);
                else
                    part.Add(pages[i]);
                MemoryStream stream = new MemoryStream();
                Write(part, stream);
                stream.Position = 0;
                GeneratedFiles.Add(SinglePage ? "index.html" : "page" + (i + 1) + ".html");
                GeneratedStreams.Add(stream);
            }
        }

        /// <summary>Writes the pages as one HTML document.</summary>
        internal void WriteDocument(PreparedPages pages, Stream stream) => Write(pages, stream);
    }
}
