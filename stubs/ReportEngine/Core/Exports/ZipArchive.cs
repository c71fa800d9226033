// Stand-in for the missing report engine: a zip file built from named streams, for the exports
// that write packages and for server code that zips an export's generated files. Files are
// deflated (the first one may be stored, as an OpenDocument's "mimetype" must be); names are UTF-8.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace FastReport.Utils
{
    public class ZipArchive
    {
        private static uint[] crcTable;
        private readonly List<KeyValuePair<string, Stream>> entries = new List<KeyValuePair<string, Stream>>();

        /// <summary>Adds a file; its content is read from the stream's start when the zip is saved.</summary>
        public void AddStream(string fileName, Stream stream)
        {
            entries.Add(new KeyValuePair<string, Stream>(fileName, stream));
        }

        /// <summary>Adds a file with the UTF-8 bytes of a text.</summary>
        internal void AddText(string fileName, string text)
        {
            AddStream(fileName, new MemoryStream(new UTF8Encoding(false).GetBytes(text)));
        }

        /// <summary>Whether the first file is stored without compression.</summary>
        internal bool StoreFirstUncompressed { get; set; }

        public void SaveToStream(Stream stream)
        {
            MemoryStream central = new MemoryStream();
            BinaryWriter cw = new BinaryWriter(central);
            BinaryWriter w = new BinaryWriter(stream);
            long offset = 0;
            DateTime now = DateTime.Now;
            ushort time = (ushort)((now.Hour << 11) | (now.Minute << 5) | (now.Second / 2));
            ushort date = (ushort)(((now.Year - 1980) << 9) | (now.Month << 5) | now.Day);
            for (int i = 0; i < entries.Count; i++)
            {
                byte[] name = Encoding.UTF8.GetBytes(entries[i].Key.Replace('\\', '/'));
                MemoryStream content = new MemoryStream();
                entries[i].Value.Position = 0;
                entries[i].Value.CopyTo(content);
                byte[] data = content.ToArray();
                bool store = i == 0 && StoreFirstUncompressed;
                byte[] packed = store ? data : Deflate(data);
                uint crc = Crc32(data);
                // local file header, then the data
                w.Write(0x04034b50u);
                WriteCommon(w, store, time, date, crc, packed.Length, data.Length, name.Length);
                w.Write(name);
                w.Write(packed);
                // its entry in the central directory
                cw.Write(0x02014b50u);
                cw.Write((ushort)20);
                WriteCommon(cw, store, time, date, crc, packed.Length, data.Length, name.Length);
                cw.Write((ushort)0);
                cw.Write((ushort)0);
                cw.Write((ushort)0);
                cw.Write(0u);
                cw.Write((uint)offset);
                cw.Write(name);
                offset += 30 + name.Length + packed.Length;
            }
            cw.Flush();
            central.WriteTo(stream);
            w.Write(0x06054b50u);
            w.Write((ushort)0);
            w.Write((ushort)0);
            w.Write((ushort)entries.Count);
            w.Write((ushort)entries.Count);
            w.Write((uint)central.Length);
            w.Write((uint)offset);
            w.Write((ushort)0);
            w.Flush();
        }

        /// <summary>The header fields that the local header and the central directory share, from "version needed" to "extra field length".</summary>
        private static void WriteCommon(BinaryWriter w, bool store, ushort time, ushort date, uint crc, int packed, int size, int nameLength)
        {
            w.Write((ushort)20);
            w.Write((ushort)0x0800);
            w.Write((ushort)(store ? 0 : 8));
            w.Write(time);
            w.Write(date);
            w.Write(crc);
            w.Write((uint)packed);
            w.Write((uint)size);
            w.Write((ushort)nameLength);
            w.Write((ushort)0);
        }

        private static byte[] Deflate(byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            using (DeflateStream d = new DeflateStream(ms, CompressionLevel.Optimal, true))
                d.Write(data, 0, data.Length);
            return ms.ToArray();
        }

        private static uint Crc32(byte[] data)
        {
            if (crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                crcTable = table;
            }
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFF;
        }
    }
}
