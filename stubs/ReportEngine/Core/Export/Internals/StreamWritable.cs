// Stand-in for the missing interface of the export writers that ResourceWriterList writes in turn.
using System.IO;

namespace IkGcmfo1c8faVB9AmNc
{
    internal interface IStreamWritable
    {
        void hTXeplgTx6C(Stream stream);
    }
}
