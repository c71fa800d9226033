/*
 * Reads and writes the drawing records that place one chart object in a BIFF8 export. These are
 * nested containers, each behind an 8-byte header (16-bit options, 16-bit type, 32-bit length),
 * holding a shape record, a property table and a cell anchor, plus an object record with three
 * sub-records. The Read methods descend one container at a time and keep the shape id, anchor,
 * properties and object settings in fields, and InitializeChart fills the same fields from a cell
 * position instead. WriteChart and WriteAxisRecords then emit those fields, writing zero length
 * placeholders first and patching them once each body size is known.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using FastReport.Dialog;
using FastReport.Barcode;
using FastReport.Table;
using FastReport.Utils;
using FastReport.Export.BIFF8;
using csHLpvs8q8FlFO8GB8H;

namespace BiffChartExport
{
    internal class ChartWriter
    {
        /// <summary>
        /// Shape id and flags of the chart shape, taken from record 61450 or set by
        /// InitializeChart, and written back by WriteShapeContainer.
        /// </summary>
        private uint shapeId;
        private uint shapeFlags;
        /// <summary>
        /// Nine anchor values: left and right columns and top and bottom rows, each with an offset
        /// inside its cell, read from record 61456 and written back in the same order.
        /// </summary>
        private ushort anchorFlags;
        private ushort anchorColumnLeft;
        private ushort anchorOffsetLeft;
        private ushort anchorRowTop;
        private ushort anchorOffsetTop;
        private ushort anchorColumnRight;
        private ushort anchorOffsetRight;
        private ushort anchorRowBottom;
        private ushort anchorOffsetBottom;
        /// <summary>
        /// Values of sub-record 21 of the object record; clipboardFormat and pictureOptions come
        /// from sub-records 7 and 8.
        /// </summary>
        private ushort objectType;
        private ushort objectId;
        private ushort objectOptions;
        private ushort clipboardFormat;
        private ushort pictureOptions;
        /// <summary>
        /// ChartRecord entries of the property table; reading and InitializeChart both append to
        /// it, and WriteProperties emits every entry in list order.
        /// </summary>
        private ArrayList properties;
        /// <summary>
        /// Added to the object number to form shape ids, and written as the group shape's id; the
        /// constructor sets it to 1024.
        /// </summary>
        private uint shapeIdBase;
        /// <summary>
        /// objectIndex is the 1-based object number; lastShapeId is written into record 61448 after
        /// objectIndex + 1.
        /// </summary>
        private uint objectIndex;
        private uint lastShapeId;
        /// <summary>
        /// Stream positions of the 32-bit length fields of the group container and the drawing
        /// container; the write methods save them but leave those fields at zero.
        /// </summary>
        internal long ChartStartPosition;
        internal long ChartBlockPosition;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadGroupContainer(StreamHelper stream, uint length)
		{
            // Every child must be a shape container (type 61444). The loop stops only when length
            // reaches exactly zero after each child's body plus its 8-byte header is subtracted.
            while (length != 0u)
            {
                ushort recordOptions = stream.ReadUInt16();
                ushort recordType = stream.ReadUInt16();
                uint recordLength = stream.ReadUInt32();
                if (recordType != 61444)
                {
                    throw new Exception(DIaZbOHuM7AmcLYPogx.StringTable.GetString(443620));
                }
                ReadShapeContainer(stream, recordLength);
                length -= recordLength + 8u;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadDrawingContainer(StreamHelper stream, uint length)
		{
            // Record 61448 supplies objectIndex and lastShapeId, and record 61443 is a group
            // container.
            while (length != 0u)
            {
                ushort recordOptions = stream.ReadUInt16();
                ushort recordType = stream.ReadUInt16();
                uint recordLength = stream.ReadUInt32();
                switch (recordType)
                {
                    case 61448:
                        objectIndex = stream.ReadUInt32();
                        lastShapeId = stream.ReadUInt32();
                        break;
                    case 61443:
                        {
                            // The group is taken to fill the rest of the parent, so its length is
                            // the remaining length minus its own 8-byte header, not its stored
                            // length; setting recordLength to it makes the subtraction below reach
                            // zero. Example: with 100 bytes left the group gets 92, and 100 - (92
                            // + 8) ends the loop.
                            uint groupLength = length - 8;
                            recordLength = groupLength;
                            ReadGroupContainer(stream, groupLength);
                            break;
                        }
                }
                length -= recordLength + 8u;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadShapeContainer(StreamHelper stream, uint length)
        {
            // Any record type other than 61449, 61450, 61451, 61456 and 61457 throws.
            while (length != 0u)
            {
                ushort recordOptions = stream.ReadUInt16();
                ushort recordType = stream.ReadUInt16();
                uint recordLength = stream.ReadUInt32();
                switch (recordType)
                {
                    case 61449:
                        {
                            // The four group-bounds values are read only to move past them and are
                            // not kept.
                            uint groupLeft = stream.ReadUInt32();
                            uint groupTop = stream.ReadUInt32();
                            uint groupRight = stream.ReadUInt32();
                            uint groupBottom = stream.ReadUInt32();
                            break;
                        }
                    case 61450:
                        shapeId = stream.ReadUInt32();
                        shapeFlags = stream.ReadUInt32();
                        break;
                    case 61451:
                        {
                            // All fixed-size property entries come first, each ReadProperty
                            // returning the bytes it used, until recordLength is used up; only
                            // then does the variable-length data follow, read in list order for
                            // every entry.
                            uint remaining = recordLength;
                            while (remaining != 0u)
                            {
                                ChartRecord property = new ChartRecord();
                                uint propertySize = property.ReadProperty(stream);
                                properties.Add(property);
                                remaining -= propertySize;
                            }
                            foreach (ChartRecord item in properties)
                            {
                                item.ReadComplexData(stream);
                            }
                            break;
                        }
                    case 61456:
                        // Nine 16-bit values, 18 bytes, in the order WriteShapeContainer writes
                        // them back.
                        anchorFlags = stream.ReadUInt16();
                        anchorColumnLeft = stream.ReadUInt16();
                        anchorOffsetLeft = stream.ReadUInt16();
                        anchorRowTop = stream.ReadUInt16();
                        anchorOffsetTop = stream.ReadUInt16();
                        anchorColumnRight = stream.ReadUInt16();
                        anchorOffsetRight = stream.ReadUInt16();
                        anchorRowBottom = stream.ReadUInt16();
                        anchorOffsetBottom = stream.ReadUInt16();
                        break;
                    case 61457:
                        // The body is skipped; WriteShapeContainer writes this record with zero
                        // length.
                        stream.Skip((int)recordLength);
                        break;
                    default:
                        throw new Exception(DIaZbOHuM7AmcLYPogx.StringTable.GetString(443680));
                }
                length -= recordLength + 8;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReadChart(StreamHelper stream, uint length)
		{
			// Removes the outer header's 8 bytes from length, so the container readers get only
			// the body size; the header's own length field is not used.
			ushort recordOptions = stream.ReadUInt16();
			ushort recordType = stream.ReadUInt16();
			uint recordLength = stream.ReadUInt32();
			length -= 8u;
			// Accepts a drawing container (61442) or a bare shape container (61444); anything else
			// throws.
			switch (recordType)
			{
				case 61442:
					ReadDrawingContainer(stream, length);
					break;
				case 61444:
					ReadShapeContainer(stream, length);
					break;
				default:
					throw new Exception(DIaZbOHuM7AmcLYPogx.StringTable.GetString(443734));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReadAxisRecords(StreamHelper stream, uint length)
		{
			// The stream must already be past the object record's own type and length. Each
			// sub-record has a 4-byte header, and its body plus 4 is subtracted; for the layout
			// WriteAxisRecords produces, 38 = (4 + 18) + (4 + 2) + (4 + 2) + 4 reaches zero at the
			// terminator.
			ushort remaining = (ushort)length;
			while (remaining > 0)
			{
				ushort subrecordType = stream.ReadUInt16();
				ushort subrecordLength = stream.ReadUInt16();
				switch (subrecordType)
				{
					case 21:
						objectType = stream.ReadUInt16();
						objectId = stream.ReadUInt16();
						objectOptions = stream.ReadUInt16();
						// Sub-record 21 holds 18 bytes: the three values read here and 12 more
						// that are skipped and not kept.
						stream.Skip(12);
						break;
					case 7:
						clipboardFormat = stream.ReadUInt16();
						break;
					case 8:
						pictureOptions = stream.ReadUInt16();
						break;
					case 0:
						// Type 0 ends the list and must have an empty body.
						if (subrecordLength != 0)
						{
							throw new Exception(DIaZbOHuM7AmcLYPogx.StringTable.GetString(443784));
						}
						break;
					default:
						throw new Exception(DIaZbOHuM7AmcLYPogx.StringTable.GetString(443842));
				}
				remaining -= (ushort)(subrecordLength + 4);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void WriteAxisRecords(StreamHelper stream)
		{
			// Record 93 with body length 38: sub-record 21 (18 bytes), sub-records 7 and 8 (2
			// bytes each) and the empty terminator 0, each behind a 4-byte header. Changing any
			// sub-record means changing the 38 as well.
			stream.WriteUInt16(93);
			stream.WriteUInt16(38);
			stream.WriteUInt16(21);
			stream.WriteUInt16(18);
			stream.WriteUInt16(objectType);
			stream.WriteUInt16(objectId);
			stream.WriteUInt16(objectOptions);
			// The 12 bytes after the three values are passed over with Skip, matching the Skip in
			// ReadAxisRecords.
			stream.Skip(12);
			stream.WriteUInt16(7);
			stream.WriteUInt16(2);
			stream.WriteUInt16(clipboardFormat);
			stream.WriteUInt16(8);
			stream.WriteUInt16(2);
			stream.WriteUInt16(pictureOptions);
			stream.WriteUInt16(0);
			stream.WriteUInt16(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteProperties(StreamHelper stream)
		{
			// Writes every property's fixed part and then all complex data, the same two-pass
			// order ReadShapeContainer reads.
			stream.WriteUInt16(179);
			stream.WriteUInt16(61451);
			long mark = stream.Position;
			stream.WriteUInt32(0u);
			foreach (ChartRecord property in properties)
			{
				property.WriteProperty(stream);
			}
			foreach (ChartRecord property2 in properties)
			{
				property2.WriteComplexData(stream);
			}
			// Patches the length with the bytes written after the 4-byte length field, then moves
			// back to the end.
			long position = stream.Position;
			stream.Position = mark;
			mark = position - mark - 4L;
			stream.WriteUInt32((ushort)mark);
			stream.Position = position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private uint WriteShapeContainer(StreamHelper stream)
		{
			// Body: record 61450 (shape id and flags, 8 bytes), the property table, record 61456
			// (nine anchor values, 18 bytes) and an empty record 61457, each behind an 8-byte
			// header.
			stream.WriteUInt16(15);
			stream.WriteUInt16(61444);
			long mark = stream.Position;
			stream.WriteUInt32(0u);
			stream.WriteUInt16(1202);
			stream.WriteUInt16(61450);
			stream.WriteUInt32(8u);
			stream.WriteUInt32(shapeId);
			stream.WriteUInt32(shapeFlags);
			WriteProperties(stream);
			stream.WriteUInt16(0);
			stream.WriteUInt16(61456);
			stream.WriteUInt32(18u);
			stream.WriteUInt16(anchorFlags);
			stream.WriteUInt16(anchorColumnLeft);
			stream.WriteUInt16(anchorOffsetLeft);
			stream.WriteUInt16(anchorRowTop);
			stream.WriteUInt16(anchorOffsetTop);
			stream.WriteUInt16(anchorColumnRight);
			stream.WriteUInt16(anchorOffsetRight);
			stream.WriteUInt16(anchorRowBottom);
			stream.WriteUInt16(anchorOffsetBottom);
			stream.WriteUInt16(0);
			stream.WriteUInt16(61457);
			stream.WriteUInt32(0u);
			// The patched length counts everything after the length field; the return value adds
			// the 8-byte header, giving the size of the whole container.
			long position = stream.Position;
			stream.Position = mark;
			mark = position - mark - 4L;
			stream.WriteUInt32((ushort)mark);
			stream.Position = position;
			return (uint)(mark + 8L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private uint WriteGroupContainer(StreamHelper stream)
		{
			// The group's length field stays zero here, and its position is kept in
			// ChartStartPosition.
			stream.WriteUInt16(15);
			stream.WriteUInt16(61443);
			ChartStartPosition = stream.Position;
			stream.WriteUInt32(0u);
			// A first shape container of 40 bytes: record 61449 (8-byte header plus 16 zero bytes
			// of bounds) and record 61450 (8 + 8) with id shapeIdBase and flags 5.
			stream.WriteUInt16(15);
			stream.WriteUInt16(61444);
			stream.WriteUInt32(40u);
			stream.WriteUInt16(1);
			stream.WriteUInt16(61449);
			stream.WriteUInt32(16u);
			stream.WriteUInt32(0u);
			stream.WriteUInt32(0u);
			stream.WriteUInt32(0u);
			stream.WriteUInt32(0u);
			stream.WriteUInt16(2);
			stream.WriteUInt16(61450);
			stream.WriteUInt32(8u);
			stream.WriteUInt32(shapeIdBase);
			stream.WriteUInt32(5u);
			// The result is the group body: 8 + 40 for the first shape container plus the chart's
			// shape container, without the group's own 8-byte header.
			uint shapeSize = WriteShapeContainer(stream);
			return shapeSize + 48u;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal uint WriteChart(StreamHelper stream, bool withDrawing)
		{
			uint size = 0u;
			// Writes record type 236 and a 16-bit length that is patched at the end with the size
			// of everything after it.
			stream.WriteUInt16(236);
			long mark = stream.Position;
			stream.WriteUInt16(0);
			if (withDrawing)
			{
				// With withDrawing, the chart goes inside a drawing container whose length
				// position is kept in ChartBlockPosition, after record 61448 with objectIndex + 1
				// and lastShapeId; otherwise only the shape container is written.
				stream.WriteUInt16(15);
				stream.WriteUInt16(61442);
				ChartBlockPosition = stream.Position;
				stream.WriteUInt32(0u);
				stream.WriteUInt16(16);
				stream.WriteUInt16(61448);
				stream.WriteUInt32(8u);
				stream.WriteUInt32(objectIndex + 1u);
				stream.WriteUInt32(lastShapeId);
				size += WriteGroupContainer(stream);
			}
			else
			{
				size += WriteShapeContainer(stream);
			}
			// The patched length is cast to 16 bits. The returned size is the group body or shape
			// container size, not the length patched here.
			long position = stream.Position;
			stream.Position = mark;
			mark = position - mark - 2L;
			stream.WriteUInt16((ushort)mark);
			stream.Position = position;
			return size;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void InitializeChart(tniLgexVxmYvF5kAjKW.ChartOptions options, int index, int column, int row, int columnSpan, int rowSpan)
		{
			// Numbers the object from the 0-based index and adds shapeIdBase: index 0 gives
			// objectIndex 1, lastShapeId and shapeId 1025, and objectId 1.
			objectIndex = (uint)(index + 1);
			lastShapeId = objectIndex + shapeIdBase;
			anchorFlags = 2;
			// The anchor runs from (column, row) to (column + columnSpan, row + rowSpan); column 2
			// with span 4 ends at column 6. All values are cast to 16 bits.
			anchorColumnLeft = (ushort)column;
			anchorOffsetLeft = 0;
			anchorRowTop = (ushort)row;
			anchorOffsetTop = 0;
			anchorColumnRight = (ushort)(column + columnSpan);
			anchorOffsetRight = 0;
			anchorRowBottom = (ushort)(row + rowSpan);
			anchorOffsetBottom = 0;
			// These overwrite the zero offsets set above, so the right and bottom offsets end up
			// as 3.
			anchorOffsetRight = 3;
			anchorOffsetBottom = 3;
			shapeId = lastShapeId;
			shapeFlags = 2560u;
			objectType = 8;
			objectId = (ushort)objectIndex;
			objectOptions = 24593;
			clipboardFormat = 65535;
			pictureOptions = 1;
			// Properties are appended and the list is not cleared first, so entries from earlier
			// reads or calls stay in front of these.
			properties.Add(new ChartRecord(127, 33226880u));
			properties.Add(new ChartRecord(191, 262148u));
			properties.Add(new ChartRecord(16644, objectIndex));
			properties.Add(new ChartRecord(261, DIaZbOHuM7AmcLYPogx.StringTable.GetString(443922) + objectIndex.ToString() + DIaZbOHuM7AmcLYPogx.StringTable.GetString(85686)));
			properties.Add(new ChartRecord(319, 393216u));
			properties.Add(new ChartRecord(447, 1114112u));
			properties.Add(new ChartRecord(511, 1572880u));
			properties.Add(new ChartRecord(831, 1572880u));
			properties.Add(new ChartRecord(896, DIaZbOHuM7AmcLYPogx.StringTable.GetString(231868) + objectIndex.ToString()));
			properties.Add(new ChartRecord(897, ""));
			properties.Add(new ChartRecord(959, 131072u));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ChartWriter()
		{
			// Creates the empty property list and sets the shape id base to 1024, so ids from
			// InitializeChart start at 1025.
			properties = new ArrayList();
			shapeIdBase = 1024u;
		}
    }
}
