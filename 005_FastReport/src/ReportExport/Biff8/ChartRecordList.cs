/*
 * Parses and rebuilds a drawing-group container stored inside BIFF8 records. ReadRecord reads the
 * container header and rejoins any payload that is split across continuation records into one
 * stream. It then walks the child records: the image store goes to ReadBlipStore, which adds a
 * ChartObjectRecord to this list for each entry, while the counters, the property table and the
 * four colours are kept in fields, and anything else is skipped. WriteRecords writes the list and
 * the fields back as one container, patching each length after its content is written. It then
 * cuts the result into chunks of at most 8224 bytes.
 */
namespace ReportExport.Biff8
{
    using System;
    using System.Collections;
    using FastReport.Export.BIFF8;

    /// <summary>
    /// The list itself holds the image store entries in file order, and both reading and writing
    /// walk it in that order.
    /// </summary>
    internal class ChartRecordList : ArrayList
    {
        #region Private Fields

        /// <summary>
        /// These are the four counters of the 0xF006 record. ReadRecord fills them, and
        /// WriteRecords overwrites them with fixed values before writing.
        /// </summary>
        private uint maxShapeId;
        private uint clusterCount;
        private uint savedShapeCount;
        private uint savedDrawingCount;
        /// <summary>
        /// Holds the SeriesRecord entries of the 0xF00B property table. ReadRecord and WriteRecords
        /// both append to it, and neither clears it.
        /// </summary>
        private ArrayList options;
        /// <summary>
        /// Holds the four values of the 0xF11E record, which are written back unchanged. They stay
        /// zero if no such record was read.
        /// </summary>
        private uint splitMenuColor1;
        private uint splitMenuColor2;
        private uint splitMenuColor3;
        private uint splitMenuColor4;

        #endregion Private Fields

        #region Public Constructors

        public ChartRecordList()
        {
            options = new ArrayList();
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Reads child records until the store's size is used up. Each child has an 8-byte header
        /// of version, type and 32-bit length, so fewer than 8 bytes left is an error.
        /// </summary>
        private void ReadBlipStore(StreamHelper stream, uint size)
        {
            ChartObjectRecord record = new ChartObjectRecord();
            while (size != 0)
            {
                if (size < 8)
                {
                    throw new Exception(StringLiterals.StringTable.GetString(443992));
                }

                ushort version = stream.ReadUInt16();
                ushort recordType = stream.ReadUInt16();
                uint recordLength = stream.ReadUInt32();
                switch (recordType)
                {
                    // An entry needs 36 bytes after its header. A new ChartObjectRecord is read
                    // and added, and 36 bytes plus the 8-byte header are taken off size.
                    case 0xF007:
                        if (size - 8 < 36)
                        {
                            throw new Exception(StringLiterals.StringTable.GetString(443992));
                        }

                        record = new ChartObjectRecord();

                        record.Read(stream, version);
                        Add(record);
                        size -= 36;
                        break;

                    // Image data is attached to the entry read last. Its length must cover a
                    // 17-byte fixed part and fit in the remaining size, and the rest is passed on
                    // as the data length; for example, recordLength 1017 passes 1000.
                    case 0xF01D:
                    case 0xF01E:
                        if (recordLength < 17 || recordLength > size - 8)
                        {
                            throw new Exception(StringLiterals.StringTable.GetString(443992));
                        }

                        record.ReadBlip(stream, version, recordType, (int)recordLength - 17);
                        size -= recordLength;
                        break;

                    // Any other child type ends the read with an exception.
                    default:
                        throw new Exception(StringLiterals.StringTable.GetString(443992));
                }

                size -= 8;
            }
        }

        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// size is the first record's byte count including its 8-byte header. The method returns
        /// the number of bytes consumed from the original stream, continuation record headers
        /// included.
        /// </summary>
        internal int ReadRecord(StreamHelper stream, int size)
        {
            long start = stream.Position;
            stream.ReadUInt16();
            stream.ReadUInt16();
            uint containerLength = stream.ReadUInt32();
            // After the header, size is what remains of this record, and it may not exceed the
            // container length.
            size -= 8;
            if (size > containerLength)
            {
                throw new Exception(StringLiterals.StringTable.GetString(444034));
            }

            // A container larger than this record continues in the following records, each with a
            // 16-bit type and a 16-bit length, and their payloads are copied into one stream. For
            // example, with size 92 and containerLength 200, 92 bytes are copied and 108 remain; a
            // next record of type 0x3C or 0xEB with length 108 then completes it.
            if (size < containerLength)
            {
                StreamHelper joined = new StreamHelper();
                int remaining = (int)containerLength;
                do
                {
                    joined.WriteBytes(stream.ReadBytes(size));
                    remaining -= size;
                    if (remaining == 0)
                    {
                        break;
                    }

                    ushort nextType = stream.ReadUInt16();
                    if (nextType != 0x3C && nextType != 0xEB)
                    {
                        throw new Exception(StringLiterals.StringTable.GetString(444034));
                    }

                    size = stream.ReadUInt16();
                }
                while (remaining > 0);

                // From here the children are parsed from the joined stream, while size becomes the
                // span read from the original stream.
                size = (int)(stream.Position - start);
                stream = joined;
                stream.Position = 0;
            }
            else
            {
                // Restores the full record length, header included, as the return value.
                size += 8;
            }

            while (containerLength != 0)
            {
                if (containerLength < 8)
                {
                    throw new Exception(StringLiterals.StringTable.GetString(444034));
                }

                stream.ReadUInt16();
                ushort recordType = stream.ReadUInt16();
                uint recordLength = stream.ReadUInt32();
                // A child's length must fit inside what is left of the container, otherwise the
                // whole container is rejected.
                if (recordLength > containerLength - 8)
                {
                    throw new Exception(StringLiterals.StringTable.GetString(444034));
                }

                switch (recordType)
                {
                    case 0xF001:
                        ReadBlipStore(stream, recordLength);
                        break;

                    case 0xF006:
                        if (recordLength < 16)
                        {
                            throw new Exception(StringLiterals.StringTable.GetString(444034));
                        }

                        maxShapeId = stream.ReadUInt32();
                        clusterCount = stream.ReadUInt32();
                        savedShapeCount = stream.ReadUInt32();
                        savedDrawingCount = stream.ReadUInt32();
                        // Each cluster beyond the first adds 8 bytes after the 16 fixed ones, so
                        // clusterCount 3 needs a recordLength of at least 32. The ulong cast keeps
                        // the product from wrapping for a huge count.
                        if (clusterCount > 1 && (ulong)(clusterCount - 1) * 8 + 16 > recordLength)
                        {
                            throw new Exception(StringLiterals.StringTable.GetString(444034));
                        }

                        // Cluster pairs are read only to advance the stream, and their values are
                        // not kept.
                        for (int i = 1; i < clusterCount; i++)
                        {
                            stream.ReadUInt32();
                            stream.ReadUInt32();
                        }

                        break;

                    case 0xF00B:
                        {
                            // The fixed part of each property is read first until the record
                            // length is used up. A result of zero would loop forever and an
                            // oversized one would underflow left, so both throw. Extra data for
                            // every entry in options is then read after all the fixed parts, in
                            // list order.
                            uint left = recordLength;
                            while (left != 0)
                            {
                                SeriesRecord option = new SeriesRecord();
                                uint used = option.Read(stream);
                                if (used == 0 || used > left)
                                {
                                    throw new Exception(StringLiterals.StringTable.GetString(444034));
                                }

                                options.Add(option);
                                left -= used;
                            }

                            foreach (SeriesRecord option in options)
                            {
                                option.ReadComplexData(stream);
                            }

                            break;
                        }

                    case 0xF11E:
                        splitMenuColor1 = stream.ReadUInt32();
                        splitMenuColor2 = stream.ReadUInt32();
                        splitMenuColor3 = stream.ReadUInt32();
                        splitMenuColor4 = stream.ReadUInt32();
                        break;

                    default:
                        // Unknown children are skipped by their length.
                        stream.Skip((int)recordLength);
                        break;
                }

                // Subtracts the child's header and body so that the loop ends at exactly zero.
                containerLength -= 8 + recordLength;
            }

            return size;
        }

        /// <summary>
        /// Builds the whole container in a memory buffer first, because lengths are only known
        /// after the content is written, and then copies it to output in chunks.
        /// </summary>
        internal void WriteRecords(StreamHelper output)
        {
            StreamHelper buffer = new StreamHelper();
            maxShapeId = 0x402;
            clusterCount = 2;
            savedShapeCount = 2;
            // savedDrawingCount is set to the number of image entries in the list.
            savedDrawingCount = (uint)Count;
            options.Add(new SeriesRecord(0xBF, 0x80008));
            options.Add(new SeriesRecord(0x0181, 0x08000041));
            options.Add(new SeriesRecord(0x01C0, 0x08000040));
            buffer.WriteUInt16(0x0F);

            buffer.WriteUInt16(0xF000);
            // Marks the position of the length field, which is written as zero and patched once
            // the container is complete.
            long containerStart = buffer.Position;


            buffer.WriteUInt32(0);
            buffer.WriteUInt16(0);
            buffer.WriteUInt16(0xF006);
            // This is 16 fixed bytes plus 8 per cluster after the first, which gives 24 when
            // clusterCount is 2.
            uint drawingGroupLength = 16 + (clusterCount - 1) * 8;


            buffer.WriteUInt32(drawingGroupLength);
            buffer.WriteUInt32(maxShapeId);
            buffer.WriteUInt32(clusterCount);
            buffer.WriteUInt32(savedShapeCount);
            buffer.WriteUInt32(savedDrawingCount);
            for (int i = 1; i < clusterCount; i++)
            {
                uint drawingId = 1;
                uint shapeIdsUsed = 2;
                buffer.WriteUInt32(drawingId);
                buffer.WriteUInt32(shapeIdsUsed);
            }

            // The header word keeps 0xF in its low 4 bits and the entry count above them, so 2
            // entries give 0x002F.
            buffer.WriteUInt16((ushort)(0x000F | (Count << 4)));
            buffer.WriteUInt16(0xF001);
            long storeStart = buffer.Position;
            buffer.WriteUInt32(0);
            foreach (ChartObjectRecord record in this)
            {
                record.Write(buffer);
            }

            long storeEnd = buffer.Position;
            buffer.Position = storeStart;
            // The length counts only the bytes after the length field itself, hence the extra 4.
            storeStart = storeEnd - storeStart - 4;
            buffer.WriteUInt32((uint)storeStart);
            buffer.Position = storeEnd;
            buffer.WriteUInt16(51);

            buffer.WriteUInt16(0xF00B);
            long optionsStart = buffer.Position;
            buffer.WriteUInt32(0);
            // The fixed parts of all properties are written before any extra data, matching the
            // order ReadRecord expects.
            foreach (SeriesRecord option in options)
                option.Write(buffer);
            foreach (SeriesRecord option in options)
                option.WriteComplexData(buffer);
            long optionsEnd = buffer.Position;
            buffer.Position = optionsStart;


            optionsStart = optionsEnd - optionsStart - 4;
            buffer.WriteUInt32((ushort)optionsStart);
            buffer.Position = optionsEnd;
            buffer.WriteUInt16(0x40);
            buffer.WriteUInt16(0xF11E);

            // Writes a fixed 16-byte body of four 32-bit values.
            buffer.WriteUInt32(16);
            buffer.WriteUInt32(splitMenuColor1);
            buffer.WriteUInt32(splitMenuColor2);
            buffer.WriteUInt32(splitMenuColor3);
            buffer.WriteUInt32(splitMenuColor4);
            long containerEnd = buffer.Position;
            buffer.Position = containerStart;

            containerStart = containerEnd - containerStart - 4;
            buffer.WriteUInt32((uint)containerStart);
            buffer.Position = 0;
            int chunkIndex = 0;
            // Each chunk carries at most 8224 bytes behind a type and a length. The first two
            // chunks are typed 0xEB and later ones 0x3C, and ReadRecord accepts both as
            // continuations; for example, 20000 bytes give chunks of 8224, 8224 and 3552.
            int bytesLeft = (int)buffer.Length;
            while (bytesLeft > 0)
            {
                ushort chunkType = (ushort)(chunkIndex < 2 ? 0xEB : 0x3C);
                output.WriteUInt16(chunkType);
                ushort chunkLength = (ushort)(bytesLeft <= 8224 ? bytesLeft : 8224);
                output.WriteUInt16(chunkLength);
                byte[] chunk = buffer.ReadBytes(chunkLength);
                output.WriteBytes(chunk);
                bytesLeft -= chunkLength;
                chunkIndex++;
            }

            buffer.Dispose();
            buffer = null;
        }

        #endregion Internal Methods
    }
}
