/*
 * Stores four 16-bit values and round-trips them: Read takes them from the stream and Write emits
 * them in the same order, so a record that is read and written back yields the same 8 bytes.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using FastReport.Dialog;
using FastReport.Barcode;
using FastReport.Table;
using FastReport.Utils;
using FastReport.Export.BIFF8;
using KkQfblkWCDnX9kDMcM6;

namespace RecordFormats
{
    internal class FormatRecord : RecordBase
    {
        private ushort firstValue;
        private ushort secondValue;
        private ushort thirdValue;
        private ushort fourthValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Read(StreamHelper stream)
        {
            firstValue = stream.ReadUInt16();
            secondValue = stream.ReadUInt16();
            thirdValue = stream.ReadUInt16();
            fourthValue = stream.ReadUInt16();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Write(StreamHelper stream)
        {
            stream.WriteUInt16(firstValue);
            stream.WriteUInt16(secondValue);
            stream.WriteUInt16(thirdValue);
            stream.WriteUInt16(fourthValue);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FormatRecord()
		{
		}

		/// <summary>
		/// Sets all four values for a record built in code; the parameterless constructor leaves
		/// them at zero until Read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FormatRecord(ushort first, ushort second, ushort third, ushort fourth)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
		}
    }
}
