/*
 * Parses a property-set stream that the PagedStream base has already loaded into memory: a header,
 * a list of sections, and in each section an offset table followed by typed values.
 * ReadPropertySet checks counts and offsets against the stream length before using them and throws
 * InvalidDataException when one would run past the end.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using FastReport.Dialog;
using FastReport.Barcode;
using FastReport.Table;
using FastReport.Utils;
using FastReport.Export.BIFF8;
using ObjectTable;
using StreamWrappers;
using luyyfXkGb8TFU7VNgrL;
using yci7VVkdcqh6q1mI7Sd;

namespace PictureStreams
{
    internal class ObjectStreamReader : PagedStream
    {
        private StreamDescriptor streamDescriptor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObjectStreamReader(StreamContext context, StreamDescriptor descriptor) : base(context, descriptor)
		{
			// By this point the base constructor has copied the stream's sectors into memory and
			// rewound it.
			streamDescriptor = descriptor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReadPropertySet()
		{
			// Header: byte order, version, system id, a 16-byte class id and the number of
			// sections.
			ushort byteOrder = ReadUInt16();
			ushort version = ReadUInt16();
			uint systemId = ReadUInt32();
			byte[] classId = ReadBytes(16);
			uint sectionCount = ReadUInt32();
			// Each section list entry takes 20 bytes (16-byte class id plus 4-byte offset), so the
			// count may not exceed the remaining bytes / 20; with 100 bytes left, at most 5
			// sections are allowed.
			if ((long)sectionCount > (Length - Position) / 20L)
			{
				throw new InvalidDataException();
			}
			int sectionListPosition = (int)Position;
			for (int i = 0; i < (int)sectionCount; i++)
			{
				// Reading a section moves Position elsewhere, so each pass seeks back to the saved
				// place in the section list and saves the place after this entry.
				Position = (long)sectionListPosition;
				classId = ReadBytes(16);
				uint sectionOffset = ReadUInt32();
				if ((long)sectionOffset > Length - 8L)
				{
					throw new InvalidDataException();
				}
				sectionListPosition = (int)Position;
				Position = (long)(int)sectionOffset;
				int sectionStart = (int)Position;
				uint sectionSize = ReadUInt32();
				uint entryCount = ReadUInt32();
				// Each offset table entry takes 8 bytes: a name offset and a data offset.
				if ((long)entryCount > (Length - Position) / 8L)
				{
					throw new InvalidDataException();
				}
				ObjectEntry[] entries = new ObjectEntry[entryCount];
				for (int j = 0; j < (int)entryCount; j++)
				{
					entries[j] = new ObjectEntry();
					entries[j].NameOffset = ReadUInt32();
					entries[j].DataOffset = ReadUInt32();
				}
				for (int k = 0; k < (int)entryCount; k++)
				{
					// Data offsets count from the section start and must leave at least 4 bytes
					// for the type tag.
					if ((long)sectionStart + (long)entries[k].DataOffset > Length - 4L)
					{
						throw new InvalidDataException();
					}
					Position = (long)(sectionStart + (int)entries[k].DataOffset);
					entries[k].DataType = ReadUInt32();
					// Types 2, 3 and 11 are read as 4-byte values. Type 30 is a length-prefixed
					// byte string with each byte widened to a char, and 64 is two 32-bit halves.
					// 4108 and 4126 read a fixed byte count, and other types are only reported on
					// the console.
					switch ((int)entries[k].DataType)
					{
						case 2:
							entries[k].EntryValue = ReadUInt32();
							break;
						case 3:
							entries[k].EntryValue = ReadUInt32();
							break;
						case 11:
							entries[k].EntryValue = ReadUInt32();
							break;
						case 30:
							{
								uint textLength = ReadUInt32();
								if ((long)textLength > Length - Position)
								{
									throw new InvalidDataException();
								}
								string text = "";
								for (int l = 0; l < (int)textLength; l++)
								{
									text += ((char)ReadByte()).ToString();
								}
								break;
							}
						case 64:
							{
								uint lowDateTime = ReadUInt32();
								uint highDateTime = ReadUInt32();
								break;
							}
						case 4108:
							ReadBytes(31);
							break;
						case 4126:
							ReadBytes(37);
							break;
						default:
							Console.WriteLine(DIaZbOHuM7AmcLYPogx.StringTable.GetString(444046) + entries[k].DataType.ToString());
							break;
					}
					int entrySize;
					// The entry size is the gap to the next entry's offset, or to sectionSize for
					// the last one; offsets 48 and 56 give 8.
					if (k + 1 < (int)entryCount)
					{
						entrySize = (int)(entries[k + 1].DataOffset - entries[k].DataOffset);
					}
					else
					{
						entrySize = (int)(sectionSize - entries[k].DataOffset);
					}
				}
			}
		}
    }
}
