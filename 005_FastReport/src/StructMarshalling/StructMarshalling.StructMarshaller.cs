/*
 * Reads and writes a 32-byte PackedHeader at an offset inside unmanaged memory, passing every
 * field through inherited conversion methods. ReadStructure takes its offset from the static
 * StreamOffsets.uxGb3mBOe. WriteStructure sets that field to its own offset argument, so a read
 * uses whatever offset the most recent write stored.
 */
namespace StructMarshalling
{
    using System;
    using System.Runtime.InteropServices;

    internal class StructMarshaller : br.StructureStreamBase
    {
        private PackedHeader header;

        static StructMarshaller()
        {
        }

        public StructMarshaller(br.StructureStreamBase src) :
                base(src)
        {
        }

        /// <summary>
        /// Signature goes through EndianConverterBase.uxGb3mBOe and each of the fourteen ushort
        /// fields through Nw7PJIKs7, so a field added to PackedHeader needs its own line here.
        /// </summary>
        private void ConvertByteOrder()
        {
            header.Signature = ((EndianConverters.EndianConverterBase) this).uxGb3mBOe(header.Signature);
            header.Flags = Nw7PJIKs7(header.Flags);
            header.Width = Nw7PJIKs7(header.Width);
            header.Height = Nw7PJIKs7(header.Height);
            header.Left = Nw7PJIKs7(header.Left);
            header.Top = Nw7PJIKs7(header.Top);
            header.Right = Nw7PJIKs7(header.Right);
            header.Bottom = Nw7PJIKs7(header.Bottom);
            header.Depth = Nw7PJIKs7(header.Depth);
            header.Stride = Nw7PJIKs7(header.Stride);
            header.Margin = Nw7PJIKs7(header.Margin);
            header.Reserved = Nw7PJIKs7(header.Reserved);
            header.Spacing = Nw7PJIKs7(header.Spacing);
            header.Tail = Nw7PJIKs7(header.Tail);
            header.Checksum = Nw7PJIKs7(header.Checksum);
        }

        internal override void ReadStructure(IntPtr a)
        {
            IntPtr b = asp(a, (int) StreamOffsets.uxGb3mBOe);

            header = (PackedHeader) Marshal.PtrToStructure(b, typeof(PackedHeader));

            ConvertByteOrder();
        }

        internal override UInt32 WriteStructure(IntPtr a, UInt32 b)
        {
            StreamOffsets.uxGb3mBOe = b;

            // The header is converted before StructureToPtr and again afterward, so the stored
            // header only gets its earlier values back if applying the conversion twice undoes it.
            ConvertByteOrder();

            IntPtr c = asp(a, (int)StreamOffsets.uxGb3mBOe);
            Marshal.StructureToPtr(header, c, false);

            ConvertByteOrder();

            // The result is b advanced by StreamOffsets.mk, so it can be passed as the next
            // write's offset.
            return b + StreamOffsets.mk;

        }

        /// <summary>
        /// Explicit offsets place one uint at 0 and fourteen ushorts at 4 through 30, filling
        /// exactly 32 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32, Pack = 1, CharSet = CharSet.Ansi)]
        public struct PackedHeader
        {
            [FieldOffset(0)]
            public uint Signature;
            [FieldOffset(4)]
            public ushort Flags;
            [FieldOffset(6)]
            public ushort Width;
            [FieldOffset(8)]
            public ushort Height;
            [FieldOffset(10)]
            public ushort Left;
            [FieldOffset(12)]
            public ushort Top;
            [FieldOffset(14)]
            public ushort Right;
            [FieldOffset(16)]
            public ushort Bottom;
            [FieldOffset(18)]
            public ushort Depth;
            [FieldOffset(20)]
            public ushort Stride;
            [FieldOffset(22)]
            public ushort Margin;
            [FieldOffset(24)]
            public ushort Reserved;
            [FieldOffset(26)]
            public ushort Spacing;
            [FieldOffset(28)]
            public ushort Tail;
            [FieldOffset(30)]
            public ushort Checksum;
        }
    }
}
