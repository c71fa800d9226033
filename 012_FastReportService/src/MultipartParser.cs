// Reads the first file of a multipart/form-data body (as a browser's form or "curl -F" posts it),
// so the service takes a prepared report either as the raw body or as an uploaded file.
using System;
using System.IO;
using System.Text;

namespace FastReport.Service
{
    public class MultipartParser
    {
        /// <summary>Whether the body was multipart data with a part.</summary>
        public bool Success { get; private set; }

        /// <summary>The bytes of the first part's content.</summary>
        public byte[] FileContents { get; private set; }

        public MultipartParser(Stream stream)
        {
            byte[] data;
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                data = ms.ToArray();
            }
            stream.Position = 0;
            Parse(data);
        }

        private void Parse(byte[] data)
        {
            // the first line is the boundary: "--" and a token
            int lineEnd = IndexOf(data, Encoding.ASCII.GetBytes("\r\n"), 0);
            if (data.Length < 4 || data[0] != '-' || data[1] != '-' || lineEnd < 3)
                return;
            byte[] boundary = new byte[lineEnd + 2];
            boundary[0] = (byte)'\r';
            boundary[1] = (byte)'\n';
            Array.Copy(data, 0, boundary, 2, lineEnd);
            // the part's headers end at an empty line, its content at the next boundary
            int start = IndexOf(data, Encoding.ASCII.GetBytes("\r\n\r\n"), lineEnd);
            if (start < 0)
                return;
            start += 4;
            int end = IndexOf(data, boundary, start - 2);
            if (end < 0)
                return;
            FileContents = new byte[Math.Max(0, end - start)];
            Array.Copy(data, start, FileContents, 0, FileContents.Length);
            Success = true;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = Math.Max(0, from); i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
