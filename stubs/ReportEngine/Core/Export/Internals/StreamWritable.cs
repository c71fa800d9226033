// Stand-in for the missing interface of the export writers that ResourceWriterList writes in turn.
using System.IO;

namespace StreamWriting
{
    internal interface IStreamWritable
    {
        void WriteTo(Stream stream);
    }
}
