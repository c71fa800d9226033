// Stand-in for the missing report engine: a zip file built from named streams, for the exports
// that write packages and for server code that zips an export's generated files.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace FastReport.Utils
{
    public class ZipArchive
    {
        private readonly List<KeyValuePair<string, Stream>> entries = new List<KeyValuePair<string, Stream>>();

        /// <summary>Adds a file; its content is read from the stream's start when the zip is saved.</summary>
        public void AddStream(string fileName, Stream stream)
        {
            entries.Add(new KeyValuePair<string, Stream>(fileName, stream));
        }

        /// <summary>Adds a file with the UTF-8 bytes of a text.</summary>
        internal void AddText(string fileName, string text)
        {
            AddStream(fileName, new MemoryStream(new System.Text.UTF8Encoding(false).GetBytes(text)));
        }

        /// <summary>Whether the first file is stored without compression (as an OpenDocument's "mimetype" must be).</summary>
        internal bool StoreFirstUncompressed { get; set; }

        public void SaveToStream(Stream stream)
        {
            using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                for (int i = 0; i < entries.Count; i++)
                {
                    CompressionLevel level = i == 0 && StoreFirstUncompressed ? CompressionLevel.NoCompression : CompressionLevel.Optimal;
                    using (Stream entry = zip.CreateEntry(entries[i].Key.Replace('\\', '/'), level).Open())
                    {
                        entries[i].Value.Position = 0;
                        entries[i].Value.CopyTo(entry);
                    }
                }
            }
        }
    }
}
