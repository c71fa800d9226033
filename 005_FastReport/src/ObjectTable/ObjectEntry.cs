/*
 * Holds one property-set entry as ReadPropertySet fills it: the name and data offsets, then the
 * type tag and the value read at that data offset.
 */
using System.Windows.Forms;
using FastReport.Dialog;
using FastReport.Barcode;
using FastReport.Table;
using FastReport.Utils;
using FastReport.Export.BIFF8;

namespace ObjectTable
{
    internal class ObjectEntry
    {
        internal uint NameOffset;
        internal uint DataOffset;
        internal uint DataType;
        internal object EntryValue;
    }
}
