/*
 * Reads a table in unmanaged memory by overlaying packed structs with Marshal.PtrToStructure. Each
 * multi-byte field goes through uYTFMfyEj before use, and the signature goes through QCCnBymUW.
 * The data-taking override, __n401ad7fe6030ccba381689f4, must run first, because it sets tableBase
 * from tableEntry and reads the root header. ReadTables then follows that header's offsets to a
 * counted list of records. Each record leads to an entry, which may hold a list of indices that
 * ReadItem checks, followed by a run of item records.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeTableReader
{
	internal class TableParser : FontTableReaders.GlyphSource
	{
		public TableParser(FontTableReaders.GlyphSource source)
			: base(source)
		{
		}

		/// <summary>
		/// The indexed array sits at tableBase plus TableOffset: a ushort count followed by 6-byte
		/// PackedEntry records. Index 3 is therefore read 2 + 3 * 6 = 20 bytes in. An index at or
		/// above the count throws before any entry is read.
		/// </summary>
		private void ReadItem(uint index)
		{
			IntPtr ptr = this.wu(this.tableBase, this.rootHeader.TableOffset);
			ushort count = this.uYTFMfyEj((ushort)Marshal.PtrToStructure(ptr, typeof(ushort)));
			if (index >= (uint)count)
			{
				throw new Exception(StringDecoder.iy("RgBlAGEAdAB1AHIAZQAgAGkAbgBkAGUAeAAgAG8AdQB0ACAAbwBmACAAYgBvAHUAbgBkAA=="));
			}
			IntPtr ptr2 = this.wu(ptr, 2 + (int)index * 6);
			TableParser.PackedEntry entry = (TableParser.PackedEntry)Marshal.PtrToStructure(ptr2, typeof(TableParser.PackedEntry));
		}

		private void ReadTables()
		{
			// The count header sits at tableBase plus the root header's Reserved field, and the
			// 6-byte record headers follow it directly.
			IntPtr ptr = this.wu(this.tableBase, this.rootHeader.Reserved);
			TableParser.CountHeader countHeader = (TableParser.CountHeader)Marshal.PtrToStructure(ptr, typeof(TableParser.CountHeader));
			countHeader.Total = this.uYTFMfyEj(countHeader.Total);
			IntPtr ptr2 = this.wu(ptr, Marshal.SizeOf(countHeader));
			for (int j = 0; j < (int)countHeader.Total; j++)
			{
				TableParser.RecordHeader record = (TableParser.RecordHeader)Marshal.PtrToStructure(ptr2, typeof(TableParser.RecordHeader));
				record.Size = this.uYTFMfyEj(record.Size);
				// Size is an offset from the count header, not from the record, and gives the
				// position of this record's entry header.
				IntPtr ptr3 = this.wu(ptr, (int)record.Size);
				TableParser.EntryHeader entry = (TableParser.EntryHeader)Marshal.PtrToStructure(ptr3, typeof(TableParser.EntryHeader));
				entry.Type = this.uYTFMfyEj(entry.Type);
				entry.ItemCount = this.uYTFMfyEj(entry.ItemCount);
				IntPtr ptr4;
				// A nonzero Type is an offset from the entry header to a sub-table; its Count
				// ushort indices follow the 6-byte sub-table header. A zero Type means the entry
				// has no sub-table.
				if (entry.Type != 0)
				{
					ptr4 = this.wu(ptr3, (int)entry.Type);
					TableParser.SubTableHeader subTable = (TableParser.SubTableHeader)Marshal.PtrToStructure(ptr4, typeof(TableParser.SubTableHeader));
					subTable.Version = this.uYTFMfyEj(subTable.Version);
					subTable.Offset = this.uYTFMfyEj(subTable.Offset);
					subTable.Count = this.uYTFMfyEj(subTable.Count);
					IntPtr ptr5 = this.wu(ptr4, Marshal.SizeOf(subTable));
					for (int k = 0; k < (int)subTable.Count; k++)
					{
						ushort itemIndex = this.uYTFMfyEj((ushort)Marshal.PtrToStructure(ptr5, typeof(ushort)));
						this.ReadItem((uint)itemIndex);
						ptr5 = this.wu(ptr5, 2);
					}
				}
				// Item records start right after the 4-byte entry header, whether or not a
				// sub-table exists, and are stepped 6 bytes at a time.
				ptr4 = this.wu(ptr3, Marshal.SizeOf(entry));
				for (int l = 0; l < (int)entry.ItemCount; l++)
				{
					TableParser.ItemRecord item = (TableParser.ItemRecord)Marshal.PtrToStructure(ptr4, typeof(TableParser.ItemRecord));
					item.Flags = this.uYTFMfyEj(item.Flags);
					ptr4 = this.wu(ptr4, Marshal.SizeOf(item));
				}
				// Record headers are contiguous, so the next one is one RecordHeader size (6
				// bytes) further on.
				ptr2 = this.wu(ptr2, Marshal.SizeOf(record));
			}
		}

		internal override void __n401ad7fe6030ccba381689f4(IntPtr data)
		{
			// Must precede ReadTables and ReadItem, since both read from tableBase and rootHeader.
			this.tableBase = this.wu(data, (int)this.tableEntry.QCCnBymUW);
			this.rootHeader = (TableParser.RootHeader)Marshal.PtrToStructure(this.tableBase, typeof(TableParser.RootHeader));
			this.SwapRootHeader();
		}

		internal override uint ReadValue(IntPtr data, uint offset)
		{
			return base.ReadValue(data, offset);
		}

		private void SwapRootHeader()
		{
			this.rootHeader.Signature = base.QCCnBymUW(this.rootHeader.Signature);
			this.rootHeader.Reserved = this.uYTFMfyEj(this.rootHeader.Reserved);
			this.rootHeader.TableSize = this.uYTFMfyEj(this.rootHeader.TableSize);
			this.rootHeader.TableOffset = this.uYTFMfyEj(this.rootHeader.TableOffset);
		}

		private TableParser.RootHeader rootHeader;

		private IntPtr tableBase;

		/// <summary>
		/// Every struct uses explicit offsets with Pack = 1, so its size matches the byte layout
		/// with no padding. This one is 6 bytes, EntryHeader is 4, CountHeader is 2 and RootHeader
		/// is 10.
		/// </summary>
		[StructLayout(LayoutKind.Explicit, Pack = 1)]
		public struct PackedEntry
		{
			[FieldOffset(0)]
			public uint CharCode;

			[FieldOffset(4)]
			public ushort Extra;
		}

		[StructLayout(LayoutKind.Explicit, Pack = 1)]
		public struct SubTableHeader
		{
			[FieldOffset(0)]
			public ushort Version;

			[FieldOffset(2)]
			public ushort Offset;

			[FieldOffset(4)]
			public ushort Count;
		}

		[StructLayout(LayoutKind.Explicit, Pack = 1)]
		public struct EntryHeader
		{
			[FieldOffset(0)]
			public ushort Type;

			[FieldOffset(2)]
			public ushort ItemCount;
		}

		[StructLayout(LayoutKind.Explicit, Pack = 1)]
		public struct CountHeader
		{
			[FieldOffset(0)]
			public ushort Total;
		}

		[StructLayout(LayoutKind.Explicit, Pack = 1)]
		public struct RecordHeader
		{
			[FieldOffset(0)]
			public uint Key;

			[FieldOffset(4)]
			public ushort Size;
		}

		[StructLayout(LayoutKind.Explicit, Pack = 1)]
		public struct RootHeader
		{
			[FieldOffset(0)]
			public uint Signature;

			[FieldOffset(4)]
			public ushort Reserved;

			[FieldOffset(6)]
			public ushort TableOffset;

			[FieldOffset(8)]
			public ushort TableSize;
		}

		[StructLayout(LayoutKind.Explicit, Pack = 1)]
		public struct ItemRecord
		{
			[FieldOffset(0)]
			public uint Hash;

			[FieldOffset(4)]
			public ushort Flags;
		}
	}
}
